using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using System.Xml;

using Infragistics.Shared;
using System.Text;
using Infragistics.Shared.Serialization;
using System.Reflection;
using System.Drawing.Design;

using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Security;
using Infragistics.Win.AppStyling;

using Infragistics.Win.Layout;
using Infragistics.Win.UltraMessageBox;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;

using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.Design;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
	/// Represents an individual column.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(UltraTreeNodeColumn.UltraTreeNodeColumnTypeConverter))]
	public class UltraTreeNodeColumn :
        Infragistics.Shared.KeyedSubObjectBase,
        ISerializable, IDeserializationCallback,
        Infragistics.Shared.ISelectableItem,
        IAdjustableLayoutItem,
		IValueListsCollectionProvider
	{
        #region Nested type: UltraTreeNodeColumnTypeConverter

        /// <summary>
        /// Converts UltraTreeNodeColumn instances to InstanceDescriptors.
        /// </summary>
        public sealed class UltraTreeNodeColumnTypeConverter : ExpandableObjectConverter
        {
            #region ConvertTo

            /// <summary>
            /// Returns whether this converter can convert an object to the given type.
            /// </summary>
            /// <param name="context">Formatting context</param>
            /// <param name="destinationType">The type to convert to.</param>
            /// <returns>true if this converter can perform the conversion.</returns>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                // The InstanceDescriptor lets designer code generation create the column with its
                // parameterless constructor.
                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                    return true;

                return base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// Converts a value to a given type.
            /// </summary>
            /// <param name="context">Formatting context</param>
            /// <param name="culture">CultureInfo</param>
            /// <param name="value">Object to convert</param>
            /// <param name="destinationType">Type that <paramref name="value"/> should be
            /// converted to.</param>
            /// <returns>The converted value.</returns>
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == null)
                {
                    throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_17"));
                }

                // convert a column to an InstanceDescriptor object. Here we just
                // use reflection as necessary.
                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is UltraTreeNodeColumn)
                {
                    // get the public parameterless constructor
                    System.Reflection.ConstructorInfo ctor = value.GetType().GetConstructor(new Type[] { });
                    // A type without a public parameterless constructor falls back to the base
                    // conversion.
                    if (ctor != null)
                        return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ctor, new object[] { }, false);
                }

                // allow the base class convert the object as well
                return base.ConvertTo(context, culture, value, destinationType);
            }
            #endregion ConvertTo

            #region Constructor

            /// <summary>
            /// Constructor
            /// </summary>
            public UltraTreeNodeColumnTypeConverter() : base()
            {
            }
            #endregion Constructor
        }

        #endregion Nested type: UltraTreeNodeColumnTypeConverter


		private static readonly System.Type defaultDataType = typeof(System.Object);

		private const bool defaultVisible = true;

		internal const SortType defaultSortType = SortType.None;
		private const int defaultMaxLength = 0;
		private const Nullable defaultNullable = Nullable.Automatic;

		#region Column-specific Properties

		/// <summary>
		/// Column set that this column belongs to.
		/// </summary>
		private UltraTreeColumnSet columnSet = null;

		private DefaultableBoolean allowSorting = DefaultableBoolean.Default;

		private Infragistics.Win.Layout.GridBagLayoutAllowMoving allowMoving = 
			Infragistics.Win.Layout.GridBagLayoutAllowMoving.Default;

		/// <summary>
		/// Determines whether tree nodes will always get an expansion indicator.
		/// </summary>
		private DefaultableBoolean canShowExpansionIndicator = DefaultableBoolean.Default;

		private AppearanceHolder cellAppearanceHolder = null;

		private EmbeddableEditorBase editor = null;

		private System.Windows.Forms.Control editorControl = null;

		// Name of the editor control, cached when it is set before the control
		// container is available.
		private string editorControlName = null;

		/// <summary>
		/// Used to determine the format provider to be used during text formatting.
		/// </summary>
		private System.IFormatProvider formatProvider = null;

		private AppearanceHolder headerAppearanceHolder = null;

		private IValueList valueList = null;

		private DefaultableBoolean cellWrapText = DefaultableBoolean.Default;

		private DefaultableBoolean showSortIndicators = DefaultableBoolean.Default;

		private IComparer sortComparer = null;

		private UltraTreeNodeLayoutInfo layoutInfo = null;

		private ColumnSettingsResolved settingsResolved = null;

		private HeaderLayoutItem headerLayoutItem = null;

		private CellLayoutItem cellLayoutItem = null;

		private ColumnMetrics metrics = null;

		private UltraTreeNodeColumnEditorOwner editorOwner = null;

		// Reference to the column from which this column was cloned.
		//
		private UltraTreeNodeColumn clonedFromColumn = null;

		private bool isChaptered;

		private bool isSpanResizing;

		// Default mode used for autosizing.
		private ColumnAutoSizeMode autoSizeMode = ColumnAutoSizeMode.Default;

		private string valueListControlName = null;

		private AppearanceHolder activeCellAppearanceHolder = null;

		private AllowCellEdit allowCellEdit = AllowCellEdit.Default;

		private TipStyleCell tipStyleCell = TipStyleCell.Default;


		/// <summary>
        /// Maximum number of characters (inclusive) that are allowed in the cell as it is being edited.
		/// </summary>
		/// <remarks>
        /// A value of 0 would indicate that there is no limit. The shonrt hand text box will respect this value but may not enforce it. For instance, the Nullable=EmptyString would alter MaxLength's effect in order to do that (to take care of that you need to disallow when ValueChanged).
		/// </remarks>
		private int maxLength = 0;

		private Nullable nullable = Nullable.Automatic;				

		private System.ComponentModel.Component editorComponent = null;

		// Name of the editor component, used until the component is resolved.
		//
		private string editorComponentName = null;

		private ButtonDisplayStyle buttonDisplayStyle = ButtonDisplayStyle.OnMouseEnter;

		private bool inherited = false;

		private System.Type dataType = defaultDataType;

		private string format = string.Empty;

		private bool visible = true;

		private SortType sortType = SortType.None;

		private string nullText = string.Empty;

		private string text = string.Empty;

		private string mapToColumn = string.Empty;

		private bool enabled = true;

		private int cachedIndex = -1;

		#endregion // Column-specific Properties

		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="UltraTreeNodeColumn"/> instance.
		/// </summary>
		public UltraTreeNodeColumn() : base()
		{
		}

		/// <summary>
		/// Constructor. Do not use. Use ColumnSet's Add method instead.
		/// </summary>
		internal UltraTreeNodeColumn( UltraTreeColumnSet columnSet, string key )
            : base( key )
		{
			this.columnSet = columnSet;
		}

		internal UltraTreeNodeColumn(string key)
			: base(key)
		{
		}

		#endregion // Constructors

		#region Public Properties

		#region ActiveCellAppearance

		/// <summary>
		/// Returns or sets an object that controls the appearance of a column when it is an active column. 
		/// </summary>
		/// <remarks>
		/// <p class="body">The columns's AppearanceData object contains settings that affect the appearance of the column's cells when the column is the active column.</p>
		/// </remarks>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_ActiveCellAppearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase ActiveCellAppearance
		{
			get
			{
				if ( null == this.activeCellAppearanceHolder )
				{
					this.activeCellAppearanceHolder = new AppearanceHolder( );
					this.activeCellAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				// The appearances collection is attached on first access after the column joins a
				// tree, so an appearance set earlier can share the tree's collection.
				if ( null == this.activeCellAppearanceHolder.Collection && null != this.Control )
					this.activeCellAppearanceHolder.Collection = this.Control.Appearances;

				return this.activeCellAppearanceHolder.Appearance;
			}

			set
			{
				if ( null == this.activeCellAppearanceHolder )
				{
					this.activeCellAppearanceHolder = new AppearanceHolder( );
					this.activeCellAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				// Setting the appearance that is already assigned raises no notification.
				if ( value != this.activeCellAppearanceHolder.Appearance )
				{
					this.activeCellAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.ActiveCellAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the ActiveCellAppearance property has been set.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasActiveCellAppearance
		{
			get
			{
				return null != this.activeCellAppearanceHolder ? 
					this.activeCellAppearanceHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Returns true if ActiveCellAppearance property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeActiveCellAppearance( )
		{
			return this.HasActiveCellAppearance
				? this.activeCellAppearanceHolder.ShouldSerialize( )
				: false;
		}

		/// <summary>
		/// Called to reset ActiveCellAppearance property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetActiveCellAppearance( )
		{
			if ( this.HasActiveCellAppearance )
			{
				this.activeCellAppearanceHolder.Reset( );

				this.NotifyPropChange( PropertyIds.ActiveCellAppearance );
			}
		}

		#endregion // ActiveCellAppearance

		#region AllowCellEdit

		/// <summary>
		/// Indicates whether this column's cells can be edited. Default value of this property is AllowCellEdit.Default.
		/// </summary>
		/// <remarks>
		/// <p class="body">This is per column overridable property for the <r>UltraTree</r>, <b>AllowCellEdit</b>.  If AllowCellEdit property is set to anything other than Default then then it will overried UltraTree.AllowCellEdit value. If Default, then UltraTree.AllowCellEdit used to determine editability of this column's cells.</p>
		/// </remarks>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_AllowCellEdit") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public AllowCellEdit AllowCellEdit
		{
			get
			{
				return this.allowCellEdit;
			}

			set
			{
				if ( value != this.allowCellEdit )
				{
					this.VerifyCanBeModified( );

					this.allowCellEdit = value;

					this.NotifyPropChange( PropertyIds.AllowCellEdit );
				}
			}
		}

		/// <summary>
		/// Returns true if AllowCellEdit property has been changed from its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowCellEdit( ) 
		{
			return AllowCellEdit.Default != this.allowCellEdit;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the AllowCellEdit.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowCellEdit( )
		{
			this.AllowCellEdit = AllowCellEdit.Default;
		}


		#endregion // AllowCellEdit

		#region AllowMoving

		/// <summary>
		/// Indicates whether column may be dragged and dropped to a new position.
		/// </summary>
		/// <remarks>
		/// <p class="body">If the Style Library has been associated with the control, additional information for determining the allow row moving setting if the Default is specified for this property can be found by searching for &quot;LayoutManager.Overrides.AllowMoving&quot; in the <x>StyleSetProperties.Xml</x>. Settings in the library for roles supported by associated controls can be found by searching for the association in the <x>RoleSets.Xml</x>.</p>
		/// </remarks>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_AllowMoving") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public Infragistics.Win.Layout.GridBagLayoutAllowMoving AllowMoving
		{
			get
			{
				return this.allowMoving;
			}

			set
			{
				if ( value != this.allowMoving )
				{
					this.VerifyCanBeModified( );

					this.allowMoving = value;

					this.NotifyPropChange( PropertyIds.AllowMoving );
				}
			}
		}

		/// <summary>
		/// Returns true if the AllowMoving property should be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowMoving()
		{
			return Infragistics.Win.Layout.GridBagLayoutAllowMoving.Default != this.allowMoving;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the AllowMoving property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowMoving()
		{
			this.AllowMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.Default;
		}

		#endregion // AllowMoving

		#region AllowSorting

		/// <summary>
		/// Indicates whether a column's cells can be sorted by clicking it's header.
		/// </summary>
		/// <remarks>
		/// <p class="body">This is per column overridable property for the <r>UltraTree</r>, <b>AllowSorting</b>. If AllowSorting property is set to anything other than Default then then it will overried UltraTree.AllowSorting value of this column. If Default, then UltraTree.AllowSorting used to determine ability to sort by clicking this column's header.</p>
		/// </remarks>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_AllowSorting") ]
		[ LocalizedCategory("LC_Behavior" ) ]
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
					this.VerifyCanBeModified( );

					this.allowSorting = value;

					this.NotifyPropChange( PropertyIds.AllowSorting );
				}
			}
		}

		/// <summary>
		/// Returns true if the AllowSorting property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAllowSorting()
		{
			return DefaultableBoolean.Default != this.allowSorting;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the AllowSorting property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowSorting()
		{
			this.AllowSorting = DefaultableBoolean.Default;
		}

		#endregion // AllowSorting

		#region AutoSizeMode

		/// <summary>
		/// Indicates the mode that will be used when autosizing the column using the <see cref="PerformAutoResize()"/> method.
		/// </summary>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_AutoSizeMode") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public ColumnAutoSizeMode AutoSizeMode
		{
			get
			{
				return this.autoSizeMode;
			}

			set
			{
				if ( value != this.autoSizeMode )
				{
					this.VerifyCanBeModified( );

					this.autoSizeMode = value;

					this.NotifyPropChange( PropertyIds.AutoSizeMode );
				}
			}
		}

		/// <summary>
		/// Returns true if the AutoSizeMode property should be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeAutoSizeMode()
		{
			return ColumnAutoSizeMode.Default != this.autoSizeMode;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the AutoSizeMode property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAutoSizeMode()
		{
			this.AutoSizeMode = ColumnAutoSizeMode.Default;
		}

		#endregion // AutoSizeMode

		#region ButtonDisplayStyle

		/// <summary>
		/// Used to control when to display the button on the editor.
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeNodeColumn_ButtonDisplayStyle")]
		[LocalizedCategory("LC_Behavior")]
		public ButtonDisplayStyle ButtonDisplayStyle
		{
			get { return this.buttonDisplayStyle; }
			set 
			{
				if (this.buttonDisplayStyle != value)
				{
					// Undefined enum values cast from integers are rejected, so the switch in
					// ShowEditorButton never sees them.
					if (!Enum.IsDefined(typeof(ButtonDisplayStyle), value) )
						throw new InvalidEnumArgumentException("ButtonDisplayStyle", (int)value, typeof(ButtonDisplayStyle));

					this.buttonDisplayStyle = value;
					this.NotifyPropChange(PropertyIds.ButtonDisplayStyle); 
				}
			}
		}

		/// <summary>
		/// Returns whether the <see cref="ButtonDisplayStyle"/> property should be serialized.
		/// </summary>
		protected bool ShouldSerializeButtonDisplayStyle()
		{
			return this.buttonDisplayStyle != ButtonDisplayStyle.OnMouseEnter;
		}

		/// <summary>
		/// Resets the <see cref="ButtonDisplayStyle"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonDisplayStyle()
		{
			this.ButtonDisplayStyle = ButtonDisplayStyle.OnMouseEnter;
		}

		internal bool ShowEditorButton(UltraTreeNode node, RoleState uiState)
		{
			// A cell that cannot enter edit mode never shows the button, whatever the style. The
			// check is skipped until resolved settings have been created.
			if (null != this.settingsResolved && false == this.settingsResolved.CanCellEnterEditMode(node))
				return false;

			switch (this.buttonDisplayStyle)
			{
				case ButtonDisplayStyle.Always:
					return true;
				// The button shows while the cell is hot tracked or while it is the active cell.
				case ButtonDisplayStyle.OnMouseEnter:
					return (uiState & RoleState.HotTracked) == RoleState.HotTracked ||
						(uiState & RoleState.ActiveCell) == RoleState.ActiveCell;
				case ButtonDisplayStyle.OnCellActivate:
					return (uiState & RoleState.ActiveCell) == RoleState.ActiveCell;
				case ButtonDisplayStyle.OnNodeActivate:
					// This tests the node's Active state, not the cell's.
					return (uiState & RoleState.Active) == RoleState.Active;
			}

			return false; 

		}

		#endregion //ButtonDisplayStyle	

		#region CanShowExpansionIndicator

		/// <summary>
		/// Determines whether tree nodes will always get an expansion indicator.
		/// </summary>
		/// <remarks>
		/// <para class="body">If the Style Library has been associated with the control, it can be determined if an expansion indicator will be shown if this property is set to Default because the Style Library has specified a role for ExpansionIndicator that is associated with this Column.</para>
		/// </remarks>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_CanShowExpansionIndicator") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public DefaultableBoolean CanShowExpansionIndicator
		{
			get
			{
				return this.canShowExpansionIndicator;
			}
			set
			{
				if ( value != this.canShowExpansionIndicator )
				{
					this.VerifyCanBeModified( );

					this.canShowExpansionIndicator = value;

					this.NotifyPropChange( PropertyIds.CanShowExpansionIndicator  );
				}
			}
		}

		/// <summary>
		/// Returns true if CanShowExpansionIndicator property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeCanShowExpansionIndicator( )
		{
			return DefaultableBoolean.Default != this.canShowExpansionIndicator;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the CanShowExpansionIndicator property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetCanShowExpansionIndicator( )
		{
			this.CanShowExpansionIndicator = DefaultableBoolean.Default;
		}

		#endregion // CanShowExpansionIndicator

		#region CellAppearance

		/// <summary>
		/// Returns or sets an object that controls the appearance of data cells. 
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>CellAppearance</b> object contains settings that affect the appearance of all data cells in the column.</p>
		/// </remarks>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_CellAppearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase CellAppearance
		{
			get
			{
				if ( null == this.cellAppearanceHolder )
				{
					this.cellAppearanceHolder = new AppearanceHolder( );
					this.cellAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				if ( null == this.cellAppearanceHolder.Collection && null != this.Control )
					this.cellAppearanceHolder.Collection = this.Control.Appearances;

				return this.cellAppearanceHolder.Appearance;
			}

			set
			{
				if ( null == this.cellAppearanceHolder )
				{
					this.cellAppearanceHolder = new AppearanceHolder( );
					this.cellAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				if ( value != this.cellAppearanceHolder.Appearance )
				{
					this.cellAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.CellAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the CellAppearance property has been set.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasCellAppearance
		{
			get
			{
				return null != this.cellAppearanceHolder ? this.cellAppearanceHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Returns true if CellAppearance property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeCellAppearance( )
		{
			return this.HasCellAppearance ? this.cellAppearanceHolder.ShouldSerialize( )	: false;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the CellAppearance property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetCellAppearance( )
		{
			if ( this.HasCellAppearance )
			{
				this.cellAppearanceHolder.Reset( );
				this.NotifyPropChange( PropertyIds.CellAppearance );
			}
		}

		#endregion // CellAppearance

		#region CellWrapText

		/// <summary>
		/// Determines whether the text should wrap into subsequent lines when the length of the text exceeds the visible width of the tree node cell.
		/// </summary>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_CellWrapText") ]
		[ LocalizedCategory("LC_Behavior" ) ]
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
					this.VerifyCanBeModified( );

					this.cellWrapText = value;

					this.NotifyPropChange( PropertyIds.CellWrapText );
				}
			}
		}

		/// <summary>
		/// Returns true if CellWrapText property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeCellWrapText( )
		{
			return DefaultableBoolean.Default != this.cellWrapText;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the CellWrapText property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetCellWrapText( )
		{
			this.CellWrapText = DefaultableBoolean.Default;
		}

		#endregion // CellWrapText

		#region ColumnSet

		/// <summary>
		/// Column set that this column belongs to.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public UltraTreeColumnSet ColumnSet
		{
			get
			{
				return this.columnSet;
			}
		}

		#endregion // ColumnSet

		#region Control

		/// <summary>
		/// Returns the underlying control.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public UltraTree Control
		{
			get
			{
				if ( null == this.columnSet )
					return null;

				return this.columnSet.Control;
			}
		}

		#endregion // Control

		#region DataType

		/// <summary>
		/// Determines the type for cells in this column.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property specifies the kind of data that cells in this colun can contain.</p>
		/// </remarks>
		[ Editor( typeof( Infragistics.Win.Design.DataTypeUITypeEditor ), typeof( UITypeEditor ) ) ]
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_DataType") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public System.Type DataType
		{
			get
			{
				return this.dataType;
			}
			set
			{
				if ( value != this.dataType )
				{
					this.VerifyCanBeModified( );

					this.dataType = value;
					this.NotifyPropChange( PropertyIds.DataType );
				}
			}
		}

		/// <summary>
		/// Returns if DataType property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeDataType( )
		{
			return !defaultDataType.Equals( this.dataType );
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the DataType property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetDataType( )
		{
			this.DataType = defaultDataType;
		}

		#endregion // DataType

		#region Editor

		/// <summary>
		/// The editor that will be used for cell editing.
		/// </summary>
		[ Browsable( false ) ]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_Editor") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public EmbeddableEditorBase Editor
		{
			get
			{
				return this.editor;
			}
			set
			{
				if ( value != this.editor )
				{
					this.VerifyCanBeModified( );

					this.editor = value;
					this.NotifyPropChange( PropertyIds.Editor );
				}
			}
		}

		/// <summary>
		/// Returns true if Editor property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeEditor( )
		{
			return null != this.editor;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the Editor property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetEditor( )
		{
			this.Editor = null;
		}

		/// <summary>
		/// Resolved editor property after resolving &apos;default&quot; editor settings from the control.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public EmbeddableEditorBase EditorResolved 
		{ 
			get 
			{ 
				return this.SettingsResolved.Editor;
			}
		}

		#endregion // Editor

		#region EditorControl

		/// <summary>
		/// The control that will be used as an editor. If this is set, it is used for editing columns of all data types.
		/// </summary>
        /// <remarks>
		/// <p class="body">
        /// This property specifies an embeddable control to be used while editing the columns' contents in the grid. 
        /// If this is set, it is used for editing columns of all data types. When this facility is not used, the grid 
        /// examines the dataType of a column and determines the editor (and editing control) to be used based on the column's 
        /// dataType. When a cell is in edit mode, the grid collects the value from the active editing control (EditorControl) 
        /// and sets the value when its time to exit edit mode.
        /// Note that the active editing control is playing the same role as a tree node's cell uielement would, i.e., the 
        /// control is really intended to facilitate the editing of the column's contents.
		/// </p>
        /// </remarks>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_EditorControl") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		[ TypeConverter( typeof(EmbeddableEditorBase.EmbeddableEditorControlConverter) ) ]
		[Obsolete("This property has been deprecated; use the EditorComponent property instead.")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public System.Windows.Forms.Control EditorControl
		{
			get
			{
				// This reads through EditorComponent, so a component that is not a Control reads
				// as null here.
				return this.EditorComponent as System.Windows.Forms.Control;
			}
			set
			{
				this.VerifyCanBeModified( );

				this.EditorComponent = value;
			}
		}

		/// <summary>
		/// Returns true if EditorControl property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeEditorControl( )
		{
			return null != this.editorControl;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the EditorControl property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetEditorControl( )
		{
			this.EditorControl = null;
		}

        #endregion // EditorControl

        #region Format

		/// <summary>
		/// Specifies the format-specifier that indicates how a value has to be displayed.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property determines how an item is formatted before the result is returned to the display control. This property obtains or sets a value that specifies how the column's value is displayed. The property can be set to any valid .NET formatting string but its behavior can vary based on type. The string might be a custom string (constructed using the rules detailed below), a predefined set of formatting options, or a constant. The formatting string is actually passed to the .ToString method of the object specified by the column&apos;s DataType property. Whether or not a formatting string is valid depends upon the corresponding implementation of the ToString method.</p>
		///
		/// <p class="body">Valid predefined set of formatting options include member of Byte, SByte, Float, Double, Single, Int32, Int16, Int64, UInt32, UInt16, UInt64, and DateTime .Net framework classes. Following are the predefined formats for all general purpose types:
		/// </p>
		/// <list type="table">
		///	<listItem>
		///		<description>
		///		<b>(blank)</b>
		///		</description>
		///		<description>
		///		Default behavior. This value will result in the an empty string (if null), or the result of .ToString() to be returned.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>C</b>
		///		</description>
		///		<description>
		///		Culture specific currency format.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>D</b>
		///		</description>
		///		<description>
		///		Decimal format. Only valid for the Byte, Int16, Int32,  and Int64 types.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>E</b>
		///		</description>
		///		<description>
		///		Scientific (exponential) format.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>F</b>
		///		</description>
		///		<description>
		///		Fixed point format.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>G</b>
		///		</description>
		///		<description>
		///		General purpose
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>N</b>
		///		</description>
		///		<description>
		///		Number format - uses the ThousandsSeparator. (n,nn,nn,nn,nnn)
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>P</b>
		///		</description>
		///		<description>
		///		Percent format.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>X</b>
		///		</description>
		///		<description>
		///		Hexadecimal format.  Uppercase.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>x</b>
		///		</description>
		///		<description>
		///		Hexadecimal format.  Lowercase.
		///		</description>
		///	</listItem>
		/// </list>
		/// <p class="body">Following are the predefined formats for the DateTime type:
		/// </p>
		/// <list type="table">
		///	<listItem>
		///		<description>
		///		<b>d</b>
		///		</description>
		///		<description>
		///		Short date format
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>D</b>
		///		</description>
		///		<description>
		///		Long date format
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>f</b>
		///		</description>
		///		<description>
		///		Full date (long) &amp; time (short) - same as DF
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>F</b>
		///		</description>
		///		<description>
		///		Full date (long) &amp; time (Long)
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>g</b>
		///		</description>
		///		<description>
		///		General Purpose Date Time - same as Short Date Short Time
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>m or M</b>
		///		</description>
		///		<description>
		///		Month/Day format.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>r or R</b>
		///		</description>
		///		<description>
		///		Format specified by RFC1123. This ia a locale independant format.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>s</b>
		///		</description>
		///		<description>
		///		Formats date/time in accordance to the Sortable Date Time Format Specifier (//http://lab.msdn.microsoft.com/library/default.asp?url=/library/en-us/cpref/html/frlrfsystemglobalizationdatetimeformatinfoclasssortabledatetimepatterntopic.asp) 
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>t</b>
		///		</description>
		///		<description>
		///		Short time format
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>T</b>
		///		</description>
		///		<description>
		///		Log time format
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>u</b>
		///		</description>
		///		<description>
		///		Formats date/time in accordance to the Universal Sortable Date Time Format Specifier. (//http://lab.msdn.microsoft.com/library/default.asp?url=/library/en-us/cpref/html/frlrfsystemglobalizationdatetimeformatinfoclassuniversalsortabledatetimepatterntopic.asp) 
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>U</b>
		///		</description>
		///		<description>
		///		Full date (long) &amp; time in UTC (Long)
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b>y or Y</b>
		///		</description>
		///		<description>
		///		Year/Month format
		///		</description>
		///	</listItem>
		/// </list>
		/// <p class="body">Aside from the predefined formats (which are supported on all formattable data types), there is also support for a custom format strings. Following are the custom formatting strings that are availbale for numeric data types and the DateTime data type:
		/// </p>
		///
		/// <p class="body">Custom format strings that are applicable to double, float, int, long and decimal data types are as follows:
		/// </p>
		/// <list type="table">
		///	<listItem>
		///		<description>
		///		<b> 0</b>
		///		</description>
		///		<description>
		///		Zero placeholder. Result will display a zero in this position if there’s no digit to show.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> #</b>
		///		</description>
		///		<description>
		///		Digit placeholder. Result will display a digit in this position if it's significant. Will not display if it's not significant.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> .</b>
		///		</description>
		///		<description>
		///		Decimal point. The first “.” character found in the format string will be the locale-specific decimal point; all others will be ignored.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> ,</b>
		///		</description>
		///		<description>
		///		Thousands Separator. If this character is present in the format string, the result will display a locale-specific thousands separator between each group of 3 digits to the left of the decimal point.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> %</b>
		///		</description>
		///		<description>
		///		Percentage placeholder. The actual value will be multiplied by 100 before formatting.
		///		</description>
		///	</listItem>
		/// </list>
		/// <p class="body">Custom format strings that are applicable to the DateTime data type are as follows:
		/// </p>
		/// <list type="table">
		///	<listItem>
		///		<description>
		///		<b> d</b>
		///		</description>
		///		<description>
		///		The day of the month, from 1 through 31 (pad with zero).
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> dd</b>
		///		</description>
		///		<description>
		///		The day of the month, from 01 through 31 (always 2 digits).
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> ddd</b>
		///		</description>
		///		<description>
		///		The abbreviated name of the day of the week.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> dddd</b>
		///		</description>
		///		<description>
		///		The full name of the day of the week.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> f</b>
		///		</description>
		///		<description>
		///		The tenths of a second in a date and time value.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> ff</b>
		///		</description>
		///		<description>
		///		The hundredths of a second in a date and time value.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> fff</b>
		///		</description>
		///		<description>
		///		The milliseconds in a date and time value.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> ffff</b>
		///		</description>
		///		<description>
		///		The ten thousandths of a second in a date and time value.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> h</b>
		///		</description>
		///		<description>
		///		The hour, using a 12-hour clock from 1 to 12.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> hh</b>
		///		</description>
		///		<description>
		///		The hour, using a 12-hour clock from 01 to 12.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> H</b>
		///		</description>
		///		<description>
		///		The hour, using a 24-hour clock from 0 to 23.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> HH</b>
		///		</description>
		///		<description>
		///		The hour, using a 24-hour clock from 00 to 23.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> m</b>
		///		</description>
		///		<description>
		///		The ten thousandths of a second in a date and time value.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> mm</b>
		///		</description>
		///		<description>
		///		The minute, from 0 through 59.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> mm</b>
		///		</description>
		///		<description>
		///		The minute, from 00 through 59.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> M</b>
		///		</description>
		///		<description>
		///		The month, from 1 through 12.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> MM</b>
		///		</description>
		///		<description>
		///		The month, from 01 through 12.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> MMM</b>
		///		</description>
		///		<description>
		///		The abbreviated name of the month.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> MMMM</b>
		///		</description>
		///		<description>
		///		The full name of the month.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> s</b>
		///		</description>
		///		<description>
		///		The seconds, from 0 through 59.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> ss</b>
		///		</description>
		///		<description>
		///		The seconds, from 00 through 59.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> t</b>
		///		</description>
		///		<description>
		///		The first character of the AM/PM designator.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> tt</b>
		///		</description>
		///		<description>
		///		The AM/PM designator.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> y</b>
		///		</description>
		///		<description>
		///		The year, from 0 to 99.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> yy</b>
		///		</description>
		///		<description>
		///		The year, from 00 to 99.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> yyy</b>
		///		</description>
		///		<description>
		///		The year, with a minimum of four digits.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> yyyy</b>
		///		</description>
		///		<description>
		///		The year as a four-digit number.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> yyyyy</b>
		///		</description>
		///		<description>
		///		The year as a five-digit number. (And so on.)
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> z</b>
		///		</description>
		///		<description>
		///		Hours offset from UTC, no leading zeros.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> zz</b>
		///		</description>
		///		<description>
		///		Hours offset from UTC, with leading zeros.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> zzz</b>
		///		</description>
		///		<description>
		///		Hours and minutes offset from UTC.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> :</b>
		///		</description>
		///		<description>
		///		The time separator.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> /</b>
		///		</description>
		///		<description>
		///		The date separator.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> %</b>
		///		</description>
		///		<description>
		///		The argument is being used as a single custom format specifier and not as part of a compound standard format specifier.
		///		</description>
		///	</listItem>
		///	<listItem>
		///		<description>
		///		<b> \</b>
		///		</description>
		///		<description>
		///		This is the escape character, so “\d” results in “d“, and “\\” results in “\“.
		///		</description>
		///	</listItem>
		/// </list>
		/// <p class="body">In addition to all of the format options and separator characters listed above, any single character may be used as a “literal” character in the format string by enclosing the character in a single-quote. These will be preserved in the proper location in the results.</p>
		/// </remarks>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_Format") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public string Format
		{
			get
			{
				// Null is normalized to empty, which is why ResetFormat can assign null.
				if ( null == this.format )
					this.format = string.Empty;

				return this.format;

			}
			set
			{
				if ( value != this.format )
				{
					this.VerifyCanBeModified( );

					this.format = value;
					this.NotifyPropChange( PropertyIds.Format );
				}
			}
		}

		/// <summary>
		/// Returns true if Format property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeFormat( )
		{
			// An empty format is treated as not set.
			return null != this.format && this.format.Length > 0;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the Format property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetFormat( )
		{
			this.Format = null;
		}

		#endregion // Format	

		#region FormatProvider

		/// <summary>
		/// Used to format text based on a specific culture.
		/// </summary>
		[ Editor( typeof( FormatProviderEditor ), typeof( UITypeEditor ) ) ]
		[ TypeConverter( typeof( FormatProviderTypeConverter ) ) ]
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_FormatProvider") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public System.IFormatProvider FormatProvider
		{
			get
			{
				return this.formatProvider;
			}
			set
			{
				if ( value != this.formatProvider )
				{
					this.VerifyCanBeModified( );

					this.formatProvider = value;
					this.NotifyPropChange( PropertyIds.FormatProvider );
				}
			}
		}

		/// <summary>
		/// Returns true if FormatProvider property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeFormatProvider( )
		{
			return null != this.formatProvider;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the FormatProvider property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetFormatProvider( )
		{
			this.FormatProvider = null;
		}

		#endregion // FormatProvider

		#region HeaderAppearance

		/// <summary>
		/// Returns or sets an object that controls the appearance of the column's header. 
		/// </summary>
		/// <remarks>
		/// <p class="body">The column's <b>HeaderAppearance</b> object contains settings that affect the appearance of the column's header.</p>
		/// </remarks>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_HeaderAppearance") ]
		[ LocalizedCategory("LC_Appearance") ]
		public AppearanceBase HeaderAppearance
		{
			get
			{
				if ( null == this.headerAppearanceHolder )
				{
					this.headerAppearanceHolder = new AppearanceHolder( );
					this.headerAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				if ( null == this.headerAppearanceHolder.Collection && null != this.Control )
					this.headerAppearanceHolder.Collection = this.Control.Appearances;

				return this.headerAppearanceHolder.Appearance;
			}

			set
			{
				if ( null == this.headerAppearanceHolder )
				{
					this.headerAppearanceHolder = new AppearanceHolder( );
					this.headerAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				if ( value != this.headerAppearanceHolder.Appearance )
				{
					this.headerAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.HeaderAppearance );
				}
			}
		}

		/// <summary>
		/// Returns true if the HeaderAppearance property has been set.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasHeaderAppearance
		{
			get
			{
				return null != this.headerAppearanceHolder ? this.headerAppearanceHolder.HasAppearance : false;
			}
		}

		/// <summary>
		/// Returns true if HeaderAppearance property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeHeaderAppearance( )
		{
			return this.HasHeaderAppearance	? this.headerAppearanceHolder.ShouldSerialize( ) : false;
		}

		/// <summary>
		/// Called to reset HeaderAppearance property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetHeaderAppearance( )
		{
			if ( this.HasHeaderAppearance )
			{
				this.headerAppearanceHolder.Reset( );

				this.NotifyPropChange( PropertyIds.HeaderAppearance );
			}
		}

		#endregion // HeaderAppearance

		#region Index

		/// <summary>
		/// Contains an integer indicating the index of the column.
		/// <remarks>
        /// <p class="body">
        /// This property returns an integer that contains the position of the column from its container collection, which is the column set's Columns collection. The column indices are zero-based. 
        /// </p> 
        /// </remarks>
		/// </summary>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ MergableProperty( false ) ]
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_Index") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public int Index
		{
			get
			{
				TreeColumnsCollection cols = this.ParentColumnsCollection;
				// The result is -1 while the column has no column set, or the set has no columns
				// collection yet.
				if ( null == cols )
					return -1;

				// The cached position is trusted only while it is in range and still holds this
				// column. Otherwise it is looked up again, so the result is correct after inserts
				// or removals. Example: cache 3, a column is removed ahead, cols[3] is now another
				// column, so IndexOf returns 2.
				if ( !( this.cachedIndex >= 0 && this.cachedIndex < cols.Count && cols[this.cachedIndex] == this ) )
				{
                    this.cachedIndex = cols.IndexOf( this );
				}

				return this.cachedIndex;
			}
		}

		#endregion // Index

        #region IsChaptered

		/// <summary>
		/// Determines how a column is displayed as a chaptered header.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>IsChaptered</b> property of the <r>UltraTreeNodeColumn</r> can be used by developers to force the display of the chaptered header in the <r>Tree</r> object. When a column is set to be chaptered, it will be displayed in a chaptered manner. However, whether that column will be used in displaying chaptered header text or not depends upon the ability of the column to show a chaptered header (ShowsChapterHeader Property).</p>
		/// </remarks>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_IsChaptered") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public bool IsChaptered
		{
			get
			{
				return this.isChaptered;
			}
			set
			{
				if (this.isChaptered == value)
					return;

				this.isChaptered = value;

				NotifyPropChange(PropertyIds.IsChaptered);
			}
		}

		/// <summary>
		/// Returns true if IsChaptered property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeIsChaptered( )
		{
			return this.IsChaptered;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the IsChaptered property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetIsChaptered( )
		{
			this.IsChaptered = false;
		}

		#endregion // IsChaptered

		#region LayoutInfo

		/// <summary>
		/// Used to control the spacing and alignment of tree node's cells and headers.
		/// </summary>
		/// <remarks>
		/// <p class="body">Used to control the spacing and alignment of tree node's cells and headers.</p>
		/// </remarks>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_LayoutInfo") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public UltraTreeNodeLayoutInfo LayoutInfo
		{
			get
			{
				if ( null == this.layoutInfo )
				{
					this.layoutInfo = new UltraTreeNodeLayoutInfo( this );
					
					this.layoutInfo.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}
				
				return this.layoutInfo;
			}
		}

		/// <summary>
		/// Returns true if LayoutInfo property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeLayoutInfo( )
		{
			return null != this.layoutInfo ? this.layoutInfo.ShouldSerialize( ) : false;
		}

		/// <summary>
		/// Called to reset LayoutInfo property to its default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetLayoutInfo( )
		{
			if ( null != this.layoutInfo )
				this.layoutInfo.Reset( );
		}

		#endregion // LayoutInfo

		#region MapToColumn

		/// <summary>
		/// Determines how one column&apos;s properties map to another column.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use this property to control one column&apos;s properties map to another column&apos;s column. If a MapToColumn is specified, then the DataType, Format, FormatInfo, Nullable and Editor properties will be used from the destination column instead of the column itself. If a column in this set contains no MapToColumn specification, the 1st column of this set is used for this column if another tree in this tree set was not used. Otherwise the first <i>hidden</i> column in this set is used.</p>
		/// </remarks>
		[ MergableProperty( false ) ]
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_MapToColumn") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public string MapToColumn
		{
			get
			{
				if ( null == this.mapToColumn )
					this.mapToColumn = string.Empty;

				return this.mapToColumn;
			}
			set
			{
				if ( value != this.mapToColumn )
				{
					this.VerifyCanBeModified( );

					this.mapToColumn = value;
					this.NotifyPropChange( PropertyIds.MapToColumn );
				}
			}
		}

		/// <summary>
		/// Returns true if MapToColumn property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeMapToColumn( )
		{
			return null != this.mapToColumn && this.mapToColumn.Length > 0;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the MapToColumn property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMapToColumn( )
		{
			this.MapToColumn = string.Empty;
		}

		#endregion // MapToColumn

		#region MaxLength

		/// <summary>
		/// Maximum number of characters (inclusive) that are allowed in the cell as it is being edited.
		/// </summary>
		/// <remarks>
		/// <p class="body">A value of 0 would indicate that there is no limit. The shonrt hand text box will respect this value but may not enforce it. For instance, the Nullable=EmptyString would alter MaxLength's effect in order to do that (to take care of that you need to disallow when ValueChanged).</p>
		/// </remarks>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_MaxLength") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public int MaxLength
		{
			get
			{
				return this.maxLength;
			}
			set
			{
				if ( value != this.maxLength )
				{
					// A negative length throws even outside design mode. Zero means no limit.
					if ( value < 0 )
						throw new Exception( Shared.SR.GetString("UltraTreeNodeColumn_Exception_MaxLength"));

					this.VerifyCanBeModified( );
					this.maxLength = value;
					this.NotifyPropChange( PropertyIds.MaxLength );
				}
			}
		}

		/// <summary>
		/// Returns true if MaxLength property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeMaxLength( )
		{
			return 0 != this.maxLength;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the MaxLength property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMaxLength( )
		{
			this.MaxLength = 0;
		}

		#endregion // MaxLength

		#region Nullable

		/// <summary>
		/// Retrieves or sets value that determines how the nulls are handled.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property specifies how the null values are handled in the tree and the data source. This is specifically used to control the way <b>DBNull</b> is queried and the way empty strings are treated.</p>
		/// </remarks>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_Nullable") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public Nullable Nullable
		{
			get
			{
				return this.nullable;
			}
			set
			{
				if ( value != this.nullable )
				{
					this.VerifyCanBeModified( );
					this.nullable = value;
					this.NotifyPropChange( PropertyIds.Nullable );
				}
			}
		}
	
		/// <summary>
		/// Returns true if Nullable property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeNullable( )
		{
			return Nullable.Automatic != this.Nullable;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the Nullable property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNullable( )
		{
			this.Nullable = Nullable.Automatic;
		}

		#endregion // Nullable

		#region NullText

		/// <summary>
		/// Specifies the string to display for empty cells corresponding to this column.
		/// </summary>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_NullText") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public string NullText
		{
			get
			{
				if ( null == this.nullText )
					this.nullText = string.Empty;

				return this.nullText;
			}
			set
			{
				if ( value != this.nullText )
				{
					this.VerifyCanBeModified( );
					
					this.nullText = value;
					this.NotifyPropChange( PropertyIds.NullText );
				}
			}
		}

		/// <summary>
		/// Returns true if NullText property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeNullText( )
		{
			return null != this.nullText && this.nullText.Length > 0;
		}
		
		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the NullText property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNullText( )
		{
			this.NullText = string.Empty;
		}

		#endregion // NullText

		#region ParentColumnsCollection

		/// <summary>
		/// Collection that this column belongs to.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public TreeColumnsCollection ParentColumnsCollection
		{
			get
			{
				// Null until the column set has created its columns collection.
				return null != this.columnSet && this.columnSet.HasColumns ? this.columnSet.Columns : null;
			}
		}

		#endregion // ParentColumnsCollection

		#region ShowSortIndicators

		/// <summary>
		/// Indicates whether to show the sort indictors (arrows) in the column header.
		/// </summary>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_ShowSortIndicators") ]
		[ LocalizedCategory("LC_Behavior" ) ]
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
					this.VerifyCanBeModified( );
					this.showSortIndicators = value;

					this.NotifyPropChange( PropertyIds.ShowSortIndicators );
				}
			}
		}

		/// <summary>
		/// Returns true if ShowSortIndicators property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeShowSortIndicators( )
		{
			return DefaultableBoolean.Default != this.showSortIndicators;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the ShowSortIndicators property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetShowSortIndicators( )
		{
			this.ShowSortIndicators = DefaultableBoolean.Default;
		}

		#endregion // ShowSortIndicators		

		#region SortComparer

		/// <summary>
		/// Returns or sets the comparer to be used for sorting rows in this column.
		/// </summary>
		/// <remarks>
		/// <p class="body">When this property is set to a valid IComparer object, a column is sorted using that comparer instead of sorting it in the default manner.</p>
		/// </remarks>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_SortComparer") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public System.Collections.IComparer SortComparer
		{
			get
			{
				return this.sortComparer;
			}
			set
			{
				if ( this.sortComparer != value )
				{
					this.sortComparer = value;

					NotifyPropChange( PropertyIds.SortComparer );
				}
			}
		}

		/// <summary>
		/// Returns true if SortComparer property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeSortComparer( )
		{
			return null != this.sortComparer;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the SortComparer property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetSortComparer( )
		{
			this.SortComparer = null;
		}

		#endregion // SortComparer		

		#region SortType [sorting]

		/// <summary>
		/// Determines whether the column is sorted.
		/// </summary>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_SortType") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public SortType SortType
		{
			get
			{
				return this.sortType;
			}
			set
			{
				if ( value != this.sortType )
				{
					this.VerifyCanBeModified( );

					// Set the sort here in case the column set is not set, but the control is.
					//
					bool setHere = true;
					// With a tree present, the column set's Sort applies the new sort type, so it
					// is not set here as well.
					if ( null != this.columnSet )
					{
						UltraTree tree = this.Control;
						if ( null != tree )
						{
							this.columnSet.Sort( this, value, tree, false );
							setHere = false;
						}
						else
						{
							// Add to the column set's SortedColumn collection.
							//
							this.columnSet.SortedColumns.AddHelper( this, false );
						}
					}

					// Reached when there is no column set, or the set has no tree yet.
					// Notification is still raised here.
					if ( setHere )
						this.SetSortType( value, true );
				}
			}
		}

		/// <summary>
		/// Returns true if SortType property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeSortType( )
		{
			return SortType.None != this.sortType;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the SortType property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetSortType( )
		{
			this.SortType = SortType.None;
		}

		/// <summary>
		/// With notify false, the value changes without a PropChange, so callers that sort in bulk
		/// can avoid one notification per column.
		/// </summary>
		internal void SetSortType( SortType newValue, bool notify )
		{
			this.sortType = newValue;
			if ( notify )
				this.NotifyPropChange( PropertyIds.SortType );
		}

		#endregion // SortType [sorting]

		#region Text

		/// <summary>
		/// Used to set a column caption. If set to Empty, the key column is used.
		/// </summary>
		[ Localizable(true) ]
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_Text") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public string Text
		{
			get
			{
				if ( null == this.text )
					this.text = string.Empty;

				return this.text;
			}
			set
			{
				if ( value != this.text )
				{
					this.VerifyCanBeModified( );

					this.text = value;
					this.NotifyPropChange( PropertyIds.Text );
				}
			}
		}

		/// <summary>
		/// Returns true if Text property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeText( )
		{
			return null != this.text && this.text.Length > 0;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the Text property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetText( )
		{
			this.Text = string.Empty;
		}

		/// <summary>
		/// Text property resolved taking into account key and programmatic value.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public string TextResolved
		{
			get
			{
				return this.SettingsResolved.Text;
			}
		}

		#endregion // Text

		#region TipStyleCell

		/// <summary>
		/// Determines if a tooltip with the cell content should appear when the mouse hovers over a cell.
		/// </summary>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_TipStyleCell") ]
		[ LocalizedCategory("LC_Behavior" ) ]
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
					this.VerifyCanBeModified( );

					this.tipStyleCell = value;

					this.NotifyPropChange( PropertyIds.TipStyleCell );
				}
			}
		}

		/// <summary>
		/// Returns true if TipStyleCell needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeTipStyleCell( )
		{
			return TipStyleCell.Default != this.tipStyleCell;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the TipStyleCell property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetTipStyleCell( )
		{
			this.TipStyleCell = TipStyleCell.Default;
		}

		#endregion // TipStyleCell

		#region ValueList

		/// <summary>
		/// Returns or sets the ValueList associated with this column.
		/// </summary>
		[ Editor( typeof( ValueListEditor ), typeof( UITypeEditor ) ) ]
		[ TypeConverter( typeof( IValueListTypeConverter ) ) ]
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_ValueList") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public IValueList ValueList
		{
			get
			{
				// A name restored from a stream is resolved lazily. The search waits until the
				// tree has finished initializing and is not being disposed, because the
				// container's child controls may not exist before that.
				if ( null == this.valueList && null != this.valueListControlName )
				{
					UltraTree tree = this.Control;
					if ( null != tree && !tree.Initializing && !tree.Disposing && !tree.IsDisposed )
					{
						try
						{
							UIPermission uiPermission = new UIPermission(UIPermissionWindow.AllWindows);

							// Sometimes assert can fail because there might be callers in the stack.
							// Since this is just UI permissions we shouldn't throw any exceptions.
							//
							if ( Utilities.CanAssert )
								uiPermission.Assert();

                            Control containerControl = tree.EditorControlContainer;

							Control valueListAsControl = null;

                            if ( null != containerControl )
							    valueListAsControl = Utilities.FindContainedControlByName( containerControl, this.valueListControlName );

							if ( valueListAsControl is IValueList )
								this.valueList = valueListAsControl as IValueList;
						
							// Clear valueListControlName to indicate that we've resolved ValueList
							// from the control name.
							//
							this.valueListControlName = null;
						}
						catch ( System.Security.SecurityException )
						{
							// If the property retrieval fails then just continue.
							//
						}
					}
				}
				
				// If the valuelist is a disposed control, then un-set it.
				//
				if ( this.valueList is Control && ((Control)this.valueList).IsDisposed )
				{
					this.valueList = null;
				}

				return this.valueList;
			}
			set
			{
				// Setting the property always drops any pending name, even when the value is
				// unchanged, so a stale name can no longer replace an explicit null.
				this.valueListControlName = null;

				if ( this.valueList != value )
				{
					this.VerifyCanBeModified( );
					
					this.valueList = value;
					this.NotifyPropChange( PropertyIds.ValueList );
				}
			}
		}

		/// <summary>
		/// Returns true if ValueList property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeValueList( )
		{
			return this.HasValueList;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the ValueList property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetValueList( )
		{
			this.ValueList = null;
		}

		internal bool HasValueList
		{
			get
			{
				// A name that has not been resolved yet still counts as a value list, so it is
				// serialized again.
				return null != this.valueList || null != this.valueListControlName;
			}
		}

		#endregion // ValueList

		#region Visible

		/// <summary>
		/// Determines whether the column will be displayed.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property can be used to switch the visible state of a column.</p>
		/// </remarks>
		[ LocalizedDescription("LD_P_UltraTreeNodeColumn_Visible") ]
		[ LocalizedCategory("LC_Behavior" ) ]
		public bool Visible
		{
			get
			{
				return this.visible;
			}
			set
			{
				if ( value != this.visible )
				{
					this.VerifyCanBeModified( );
					this.visible = value;
					this.NotifyPropChange( PropertyIds.Visible );
				}
			}
		}

		/// <summary>
		/// Returns true if Visible property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeVisible( )
		{
			// Only a hidden column is serialized, since visible is the default.
			return !this.visible;
		}

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the Visible property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetVisible( )
		{
			this.Visible = defaultVisible;
		}

		/// <summary>
		/// Resolved version of the Visible property that looks at the column set's Visible setting as well as the ColumnSettings.Visible setting.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool VisibleResolved
		{
			get 
			{
				return this.SettingsResolved.Visible;
			}
		}

		#endregion // Visible
		
		#endregion // Public Properties	
	
		#region Infrastructure

		#region Inherited

		/// <summary>
		/// Used to hadle inheriting symantics
		/// </summary>
		internal bool Inherited
		{
			get
			{
				return this.inherited;
			}
			set
			{
				this.inherited = value;
			}
		}

		/// <summary>
		/// Returns true if the object is not set to inherited
		/// </summary>
		internal bool CanBeModified
		{
			get
			{
				return !this.Inherited;
			}
		}

		/// <summary>
		/// Throws an exception if the object is set to inherited
		/// </summary>
		internal void VerifyCanBeModified( )
		{
			// The inherited check applies only at design time. At run time every setter may change
			// an inherited column.
			if ( !this.DesignMode )
				return;

			if ( !this.CanBeModified )
				throw new System.NotSupportedException( Shared.SR.GetString("LE_CannotModifyInheritedObject" ));
		}

		/// <summary>
		/// Indicates whether the parent control is in design mode or not.
		/// </summary>
		internal bool DesignMode
		{
			get
			{ 
				if ( null == this.columnSet || null == this.columnSet.Control )
					return false;

				return this.columnSet.Control.IsDesignMode;
			}
		}

		#endregion // Inherited

		#region SettingsResolved
		
		internal ColumnSettingsResolved SettingsResolved
		{
			get
			{
				if ( null == this.settingsResolved )
					this.settingsResolved = new ColumnSettingsResolved( this );

				return this.settingsResolved;
			}
		}

		#endregion // SettingsResolved

		#region HeaderLayoutItem

		internal HeaderLayoutItem HeaderLayoutItem
		{
			get
			{
				if ( null == this.headerLayoutItem )
					this.headerLayoutItem = new HeaderLayoutItem( this );

				return this.headerLayoutItem;
			}
		}

		#endregion // HeaderLayoutItem

		#region CellLayoutItem

		internal CellLayoutItem CellLayoutItem
		{
			get
			{
				if ( null == this.cellLayoutItem )
					this.cellLayoutItem = new CellLayoutItem( this );

				return this.cellLayoutItem;
			}
		}

		#endregion // CellLayoutItem

		#region Metrics

		internal ColumnMetrics Metrics
		{
			get
			{
				if ( null == this.metrics )
					this.metrics = new ColumnMetrics( this );

				return this.metrics;
			}
		}

		#endregion // Metrics

		#region EditorOwner

		internal UltraTreeNodeColumnEditorOwner EditorOwner
		{
			get
			{
				if ( null == this.editorOwner )
                    this.editorOwner = new UltraTreeNodeColumnEditorOwner(this);

				return this.editorOwner;
			}
		}

		#endregion // EditorOwner

		#region IsFirstVisibleItem, IsLastVisibleItem

		/// <summary>
		/// Returns true if this column is the first visible column of its column set.
		/// </summary>
		internal bool IsFirstVisibleItem
		{
			get
			{
				// This is false for a column that has no column set.
				return null != this.ColumnSet && this.ColumnSet.VisibleColumns.First == this;
			}
		}
		
		/// <summary>
		/// Returns true if this column is the last visible column of its column set.
		/// </summary>
		internal bool IsLastVisibleItem
		{
			get
			{
				return null != this.ColumnSet && this.ColumnSet.VisibleColumns.Last == this;
			}
		}

		#endregion // IsFirstVisibleItem, IsLastVisibleItem

		#region IsExpansionIndicatorColumn

		internal bool IsExpansionIndicatorColumn
		{
			get 
			{
				// This requires a column set; it is not null-checked.
				return this.columnSet.ExpansionIndicatorColumn == this;
			}
		}

		#endregion // IsExpansionIndicatorColumn

		#region ClonedFromColumn [internal]

		// Keeps a reference of the column from which this column was cloned.
		//
		internal UltraTreeNodeColumn ClonedFromColumn
		{
			get
			{
				return this.clonedFromColumn;
			}
		}

		internal void SetClonedFromColumn( UltraTreeNodeColumn column )
		{
			this.clonedFromColumn = column;
		}

		#endregion // ClonedFromColumn [internal]

		#region HasAllowCellEditPropertyBeenSet

		/// <summary>
		/// Returns a boolean indicating whether or not the <see cref="AllowCellEdit"/> property of this column or its ancestors has been changed.
		/// </summary>
		internal bool HasAllowCellEditPropertyBeenSet
		{
			get
			{
				// This is true if the column, its column set, or the set's column settings change
				// AllowCellEdit from its default.
				if (this.ShouldSerializeAllowCellEdit())
					return true;

				// If the column's AllowCellEdit isn't set, check the column set's AllowCellEdit 
				// and its column settings' AllowCellEdit.
				// 
				if ( null != this.columnSet && AllowCellEdit.Default != this.columnSet.AllowCellEdit )
					return true;

				if ( null != this.columnSet && null != this.columnSet.ColumnSettings &&
					AllowCellEdit.Default != this.columnSet.ColumnSettings.AllowCellEdit )
					return true;

				return false;
			}
		}

		#endregion //HasAllowCellEditPropertyBeenSet

		#region Reset

		/// <summary>
		///  Resets all properties to their default values.
		/// </summary>
		public void Reset( )
		{
			this.ResetActiveCellAppearance( );
			this.ResetAllowCellEdit( );
			this.ResetAllowMoving( );
			this.ResetAllowSorting( );
			this.ResetAutoSizeMode();
			this.ResetCanShowExpansionIndicator( );
			this.ResetCellAppearance( );
			this.ResetCellWrapText( );
			this.ResetDataType( );
			this.ResetEditor( );
			this.ResetEditorControl( );
			this.ResetEditorComponent();
			this.ResetFormat( );
			this.ResetFormatProvider( );
			this.ResetHeaderAppearance( );
			
			this.ResetIsChaptered();

			// Reset also clears the key, so callers that look up columns by key lose track of this
			// column.
			this.ResetKey( );

			this.ResetLayoutInfo( );
			this.ResetMapToColumn( );
			this.ResetMaxLength( );
			this.ResetNullable( );
			this.ResetNullText( );
			this.ResetShowSortIndicators( );
			this.ResetSortComparer( );
			this.ResetSortType( );
			this.ResetText( );
			this.ResetTipStyleCell( );
			this.ResetValueList( );
			this.ResetVisible( );
			
			this.ResetTag();
		}

		#endregion // Reset 

		#region ShouldSerialize

		/// <summary>
		///  Indicates if there are any properties that need to be persisted
		/// </summary>
		public bool ShouldSerialize( )
		{
			if ( this.ShouldSerializeActiveCellAppearance( ) ||
				this.ShouldSerializeAllowCellEdit( ) ||
				this.ShouldSerializeAllowMoving( ) ||
				this.ShouldSerializeAllowSorting( ) ||
				this.ShouldSerializeAutoSizeMode() ||
				this.ShouldSerializeCanShowExpansionIndicator( ) ||
				this.ShouldSerializeCellAppearance( ) ||
				this.ShouldSerializeCellWrapText( ) ||
				this.ShouldSerializeDataType( ) ||
				this.ShouldSerializeEditor( ) ||
				this.ShouldSerializeEditorControl( ) ||
				this.ShouldSerializeEditorComponent() ||
                this.ShouldSerializeFormat( ) ||
				this.ShouldSerializeFormatProvider( ) ||
				this.ShouldSerializeHeaderAppearance( ) ||
				this.ShouldSerializeKey( ) ||
				this.ShouldSerializeLayoutInfo( ) ||
				this.ShouldSerializeMapToColumn( ) ||
				this.ShouldSerializeMaxLength( ) ||
				this.ShouldSerializeNullable( ) ||
				this.ShouldSerializeNullText( ) ||
				this.ShouldSerializeShowSortIndicators( ) ||
				this.ShouldSerializeSortComparer( ) ||
				this.ShouldSerializeSortType( ) ||
				this.ShouldSerializeText( ) ||
				this.ShouldSerializeTipStyleCell( ) ||
				this.ShouldSerializeValueList( ) ||
				this.ShouldSerializeVisible( ) ||
				this.ShouldSerializeTag( ) )
			{
				return true;
			}
			
			return false;
		}

		#endregion // ShouldSerialize 

		#region PerformAutoResize

		#region Unhooked methods
		/// <summary>
		/// Performs an autosize of the column based on the current values as well as the data.
		/// </summary>
		/// <param name="autoSizeMode">The mode used for autosizing.</param>
		/// <remarks>
		/// <p><seealso cref="PerformAutoResize()"/></p>
		/// </remarks>
		public void PerformAutoResize( ColumnAutoSizeMode autoSizeMode )
		{
			// Pass null for the element
			this.PerformAutoResizeHelper( null, autoSizeMode );
		} //PerformAutoResize

		/// <summary>
		/// Performs an autosize of the column based on the current values as well as the data.
		/// </summary>
		public void PerformAutoResize()
		{
			// Pass null for the element
			this.PerformAutoResizeHelper( null, ColumnAutoSizeMode.VisibleNodes );
		} //PerformAutoResize
		#endregion //Unhooked methods

		#region AutoResize (for GAT code in ColumnSet only)

		internal void PerformAutoResizeHelper( UIElement element, ColumnAutoSizeMode autoSizeMode )
		{
			// This requires a column set; without one it throws.
			this.columnSet.LayoutManager.PerformAutoResize( this, element, autoSizeMode );
		} //PerformAutoResize

		#endregion //AutoResize (for GAT code in ColumnSet only)

		#endregion // PerformAutoResize

		#region ToString
		
		/// <summary>
		/// Provides a human-readable string to identify a particular column.
		/// </summary>
		public override string ToString( )
		{
			System.Text.StringBuilder ret = new StringBuilder( );

			// Without a key this gives "Column #2"; with the key "Name" it gives "Key: "Name"".
			if ( null == this.Key || this.Key.Length == 0 )
				ret.AppendFormat( "Column #{0}", this.Index );
			else
				ret.AppendFormat( "Key: \"{0}\"", this.Key );

			return ret.ToString( );
		}

		#endregion // ToString
  
		#region InitColumnSet

		internal void InitColumnSet( UltraTreeColumnSet columnSet )
		{
			this.columnSet = columnSet;

			// A sort type restored before the column joined a set is registered with the set here.
			// The Contains check stops the column from being added twice.
			if ( SortType != SortType.None && null != this.columnSet && ! this.columnSet.SortedColumns.Contains( this ) )
				this.columnSet.SortedColumns.AddHelper( this, false );
		}

		#endregion // InitColumnSet

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when Property of a sub object has changed
		/// </summary>
		/// <param name="propChange">Information about the property change.</param>
		protected override void OnSubObjectPropChanged( Infragistics.Shared.PropChangeInfo propChange )
		{
			// 0 stands for "no mapped property". In that case the change is passed only to the
			// base class.
			PropertyIds propId = 0;

			// Changes from a root appearance are reported as the owning appearance property. Other
			// sources pass their own PropertyIds through.
			if ( propChange.Source is AppearanceBase && this.HasActiveCellAppearance &&
				propChange.Source == this.activeCellAppearanceHolder.RootAppearance )
			{
				propId = PropertyIds.ActiveCellAppearance;
			}
			else if ( propChange.Source is AppearanceBase && this.HasCellAppearance &&
                propChange.Source == this.cellAppearanceHolder.RootAppearance )
			{
				propId = PropertyIds.CellAppearance;
			}
			else if ( propChange.Source is AppearanceBase && this.HasHeaderAppearance &&
                propChange.Source == this.headerAppearanceHolder.RootAppearance )
			{
				propId = PropertyIds.HeaderAppearance;
			}
			else if ( null != this.layoutInfo && this.layoutInfo == propChange.Source )
			{
				propId = PropertyIds.LayoutInfo;
			}
			else if ( propChange.PropId is PropertyIds )
				propId = (PropertyIds)propChange.PropId;

			if ( 0 != propId )
			{
				// Notify owner that a property has changed
				this.NotifyPropChange( propId, propChange );
			}

			base.OnSubObjectPropChanged( propChange );
		}
		
		#endregion // OnSubObjectPropChanged

		#region Clone

		internal UltraTreeNodeColumn Clone( )
		{
			// MemberwiseClone copies the fields shallowly, so the clone shares appearance holders,
			// layout info, editor and column set with this column.
			UltraTreeNodeColumn ret = this.MemberwiseClone( ) as UltraTreeNodeColumn;
			ret.SetClonedFromColumn( this );
			return ret;
		}

		#endregion // Clone

		#region GetDataColumn

		// Returns the DataColumn bound to this column for the specified node, if the node
		// is bound to a DataView.
		//
		internal System.Data.DataColumn GetDataColumn( UltraTreeNode node )
		{
			if ( null != node )
			{
				PropertyDescriptor pd = node.GetBoundPropertyDescriptor( this );
				if ( null != pd )
				{
					TreeNodesCollection parentCollection = node.ParentNodesCollection;
					// A DataColumn is found only when the parent collection's data list is a
					// DataView and its table has a column named like the bound property.
					IBindingList list = null != parentCollection ? parentCollection.DataList as IBindingList : null;
					System.Data.DataView view = list as System.Data.DataView;
					System.Data.DataTable table = null != view ? view.Table : null;

					if ( null != table && table.Columns.Contains( pd.Name ) )
						return table.Columns[ pd.Name ];
				}
			}

			return null;
		}

		#endregion // GetDataColumn

		#region IsNullable

		internal bool IsNullable( UltraTreeNode node )
		{
			// Automatic asks the bound data first. An IUltraDataColumn wins over a DataTable
			// column, and with neither the value counts as nullable.
			switch ( this.Nullable )
			{
				case Nullable.Automatic:
				{
					// The node must not be null here; GetBoundPropertyDescriptor is called on it
					// directly.
					PropertyDescriptor pd = node.GetBoundPropertyDescriptor( this );
					IUltraDataColumn ultraDataColumn = pd as IUltraDataColumn;
					if ( null != ultraDataColumn )
						return ultraDataColumn.AllowDBNull;

					System.Data.DataColumn dataColumn = this.GetDataColumn( node );
					if ( null != dataColumn )
						return dataColumn.AllowDBNull;

					break;
				}
				case Nullable.Disallow:
					return false;
			}

			// Every setting other than Disallow, and Automatic with no bound metadata, allows
			// null.
			return true;
		}

		#endregion // IsNullable

		#endregion // Infrastructure

		#region Serialization

		#region ISerializable Members

		/// <summary>
		/// Serializes in the properties of the column.
		/// </summary>
		/// <param name="info">Serialization Info</param>
		/// <param name="context">Streaming context</param>
		[ SecurityPermissionAttribute( SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter ) ] 
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			if (this.ShouldSerializeActiveCellAppearance())
				Utils.SerializeProperty(info, "ActiveCellAppearance", activeCellAppearanceHolder);

			if (this.ShouldSerializeAllowCellEdit())
				Utils.SerializeProperty(info, "AllowCellEdit", this.AllowCellEdit);

			if (this.ShouldSerializeAllowMoving())
				Utils.SerializeProperty(info, "AllowMoving", this.AllowMoving);

			if ( this.ShouldSerializeAllowSorting( ) )									
				Utils.SerializeProperty( info, "AllowSorting", this.AllowSorting );
			
			if (this.ShouldSerializeAutoSizeMode())
				Utils.SerializeProperty( info, "AutoSizeMode", this.AutoSizeMode );

			if ( this.ShouldSerializeCanShowExpansionIndicator( ) )							
				Utils.SerializeProperty( info, "CanShowExpansionIndicator", this.CanShowExpansionIndicator );

			if ( this.ShouldSerializeCellAppearance( ) )
				Utils.SerializeProperty( info, "CellAppearance", this.cellAppearanceHolder );
						
			if ( this.ShouldSerializeCellWrapText( ) )										
				Utils.SerializeProperty( info, "CellWrapText", this.CellWrapText );
		
			if ( this.ShouldSerializeDataType( ) )										
				Utils.SerializeProperty( info, "DataType", this.DataType );

            if ( this.ShouldSerializeEditor( ) )											
                Utils.SerializeProperty( info, "Editor", this.Editor );

			// Serialize the name of the editor control.
			//
			if (this.ShouldSerializeEditorControl())
				Utils.SerializeProperty(info, "EditorControlName", this.EditorControl.Name);
			else if (null != editorControlName && editorControlName.Length > 0)
				Utils.SerializeProperty(info, "EditorControlName", editorControlName);

			System.ComponentModel.Component component = this.EditorComponent;
			INamedComponent namedComp = component as INamedComponent;
			System.Windows.Forms.Control ctl = component as System.Windows.Forms.Control;
			// For the component name, a Control's Name wins over an INamedComponent's Name. A name
			// that is still unresolved is written as it was read, so it survives a load followed
			// by a save.
			if (null != ctl)
				Utils.SerializeProperty( info, "EditorComponentName", ctl.Name );
			else if (null != namedComp)
				Utils.SerializeProperty( info, "EditorComponentName", namedComp.Name );
			else if (null != editorComponentName)
				Utils.SerializeProperty( info, "EditorComponentName", editorComponentName );

            if ( this.ShouldSerializeFormat( ) )											
				Utils.SerializeProperty( info, "Format", this.Format );

            // A provider whose type is not serializable is left out, because writing it would make
            // the serialization throw.
            if ( this.ShouldSerializeFormatProvider( ) && this.FormatProvider.GetType( ).IsSerializable )									
				Utils.SerializeProperty( info, "FormatProvider", this.FormatProvider );
						
			if ( this.ShouldSerializeHeaderAppearance( ) )
				Utils.SerializeProperty( info, "HeaderAppearance", this.headerAppearanceHolder );
						
			if ( this.ShouldSerializeIsChaptered() )	
				Utils.SerializeProperty( info, "IsChaptered", this.IsChaptered );
						
			if ( this.ShouldSerializeKey( ) )												
				Utils.SerializeProperty( info, "Key", this.Key );
						
			if ( this.ShouldSerializeLayoutInfo( ) )										
				Utils.SerializeProperty( info, "LayoutInfo", this.LayoutInfo );
						
			if ( this.ShouldSerializeMapToColumn( ) )										
				Utils.SerializeProperty( info, "MapToColumn", this.MapToColumn );
						
			if ( this.ShouldSerializeMaxLength( ) )										
				Utils.SerializeProperty( info, "MaxLength", this.MaxLength );

			if ( this.ShouldSerializeNullable( ) )										
				Utils.SerializeProperty( info, "Nullable", this.Nullable );
			
			if ( this.ShouldSerializeNullText( ) )										
				Utils.SerializeProperty( info, "NullText", this.NullText );				
						
			if ( this.ShouldSerializeShowSortIndicators( ) )							
				Utils.SerializeProperty( info, "ShowSortIndicators", this.ShowSortIndicators );

			if ( this.ShouldSerializeSortComparer( ) )										
				Utils.SerializeProperty( info, "SortComparer", this.SortComparer );

			if ( this.ShouldSerializeSortType( ) )										
				Utils.SerializeProperty( info, "SortType", this.SortType );
		
			if ( this.ShouldSerializeText( ) )											
				Utils.SerializeProperty( info, "Text", this.Text );
			
			if ( this.ShouldSerializeTipStyleCell( ) )
				Utils.SerializeProperty( info, "TipStyleCell", this.TipStyleCell );
						
			if ( this.ShouldSerializeValueList( ) )										
			{
				// A value list is saved by control name only. A value list that is not a control
				// is not persisted even when ShouldSerializeValueList is true.
				if (this.ValueList is System.Windows.Forms.Control)
					Utils.SerializeProperty( info, "ValueListControlName", ((System.Windows.Forms.Control)this.ValueList).Name );
				else if (null != valueListControlName)
					Utils.SerializeProperty( info, "ValueListControlName", valueListControlName );
			}

			if ( this.ShouldSerializeVisible( ) )										
				Utils.SerializeProperty( info, "Visible", this.Visible );
			
			if ( this.ShouldSerializeTag( ) )												
				this.SerializeTag( info, TagSerializationName );
			
			// Derived classes add their own entries through this virtual hook, which runs after
			// every column entry is written.
			this.GetObjectData( info, context );

		}

		/// <summary>
		/// Initializes a deserialized object.
		/// </summary>
		/// <param name="info">Deserialization Info</param>
		/// <param name="context">Streaming Context</param>
		protected UltraTreeNodeColumn( SerializationInfo info, StreamingContext context ) : base( )
		{
			// Reset all the properties before deserialization.
			//
			this.Reset( );

			// Each entry overwrites the value set by Reset, so a missing entry leaves the default
			// in place. An entry with an unknown name is skipped, not rejected.
			foreach ( SerializationEntry entry in info )
			{
				switch( entry.Name )
				{
					case "ActiveCellAppearance":
						// The holder is stored without a PropChange handler; OnDeserialization
						// hooks it up later.
						this.activeCellAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
						break;
					case "AllowCellEdit":
						this.allowCellEdit = (AllowCellEdit)Utils.DeserializeProperty( entry, typeof(AllowCellEdit), this.allowCellEdit );
						break;
					case "AllowMoving":
						this.allowMoving = (Infragistics.Win.Layout.GridBagLayoutAllowMoving)Utils.DeserializeProperty( entry, typeof(Infragistics.Win.Layout.GridBagLayoutAllowMoving), this.allowMoving );
						break;
      					
					case "AllowSorting":
						this.allowSorting = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.allowSorting );
						break;
					
					case "AutoSizeMode":
						this.autoSizeMode = (ColumnAutoSizeMode)Utils.DeserializeProperty( entry, typeof(ColumnAutoSizeMode), this.autoSizeMode );
						break;
					
					case "CanShowExpansionIndicator":
						this.canShowExpansionIndicator = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.canShowExpansionIndicator );
						break;
					
					case "CellAppearance":
						this.cellAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
						break;
					
					case "CellWrapText":
						this.cellWrapText = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.cellWrapText );
						break;
					
					case "DataType":
						this.dataType = (System.Type)Utils.DeserializeProperty( entry, typeof(System.Type), this.dataType );
						break;
						
					case "Editor":
                        this.editor = (EmbeddableEditorBase)Utils.DeserializeProperty(entry, typeof(EmbeddableEditorBase), this.editor);
						break;
      					
					case "EditorControlName":
						this.editorControlName = (string)Utils.DeserializeProperty( entry, typeof(string), this.editorControlName );
						break;

					case "EditorComponentName":
						this.editorComponentName = (string)Utils.DeserializeProperty( entry, typeof(string), this.editorComponentName );
						break;
					
					// "Enabled" is still read so streams that contain it load without error, but
					// it is never written back.
					case "Enabled":
                        this.enabled = (bool)Utils.DeserializeProperty(entry, typeof(System.Boolean), this.enabled);
						break;
      					
					case "Format":
						this.format = (string)Utils.DeserializeProperty( entry, typeof(string), this.format );
						break;
					
					case "FormatProvider":
						this.formatProvider = (System.IFormatProvider)Utils.DeserializeProperty( entry, typeof(System.IFormatProvider), this.formatProvider );
						break;
					
					case "HeaderAppearance":
						this.headerAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof(AppearanceHolder), null );
						break;
					
					case "IsChaptered":
						this.isChaptered = (bool)Utils.DeserializeProperty( entry, typeof(bool), false );
						break;
					
					case "Key":
						this.Key = (string)Utils.DeserializeProperty( entry, typeof(string), this.Key );
						break;
					
					case "LayoutInfo":
						this.layoutInfo = (UltraTreeNodeLayoutInfo)Utils.DeserializeProperty( entry, typeof(UltraTreeNodeLayoutInfo), this.layoutInfo );
						break;
					
					case "MapToColumn":
						this.mapToColumn = (string)Utils.DeserializeProperty( entry, typeof(string), this.mapToColumn );
						break;
					
					case "MaxLength":
						this.maxLength = (int)Utils.DeserializeProperty( entry, typeof(int), this.maxLength );
						break;
					
					case "Nullable":
						this.nullable = (Nullable)Utils.DeserializeProperty( entry, typeof(Nullable), this.nullable );
						break;
					
					case "NullText":
						this.nullText = (string)Utils.DeserializeProperty( entry, typeof(string), this.nullText );
						break;

					case "ShowSortIndicators":
						this.showSortIndicators = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.showSortIndicators );
						break;
					
					case "SortComparer":
						this.sortComparer = (IComparer)Utils.DeserializeProperty( entry, typeof(IComparer), this.sortComparer );
						break;

					case "SortType":
						this.sortType = (SortType)Utils.DeserializeProperty( entry, typeof(SortType), this.sortType );
						break;
					
					case "Text":
						this.text = (string)Utils.DeserializeProperty( entry, typeof(string), this.text );
						break;
					
					case "TipStyleCell":
						this.tipStyleCell = (TipStyleCell)Utils.DeserializeProperty( entry, typeof(TipStyleCell), this.tipStyleCell );
						break;
      					
					case "ValueListControlName":
						// Only the control's name is kept here. The ValueList getter turns it into
						// a live object once the tree can search its editor control container.
						this.valueListControlName = (string)Utils.DeserializeProperty( entry, typeof(string), null );
						break;
      					
					case "Visible":
						this.visible = (bool)Utils.DeserializeProperty( entry, typeof(bool), this.visible );
						break;
					
					case TagSerializationName:
						this.DeserializeTag( info, TagSerializationName );
						break;
				}
			}

			// An older stream may hold only "EditorControlName". That name then serves as the
			// component name, and the control name is cleared so the next save writes only
			// "EditorComponentName".
			if ( null == this.editorComponentName || this.editorComponentName.Length == 0 )
			{
				// Use the editor control name as the component name and clear the
				// control name so that both are not serialized.
				//
				this.editorComponentName = this.editorControlName;
				this.editorControlName = null;
			}
		}

		/// <summary>
		/// Implement this method to serialize data. The method is called on serialization.
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">StreamingContext</param>
		[ SecurityPermissionAttribute( SecurityAction.LinkDemand, SerializationFormatter=true ) ] 
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		}

		#endregion // ISerializable Members			
	
		#region IDeserializationCallback Members

		/// <summary>
		/// Handlers are attached here and not in the deserialization constructor, so sub-objects
		/// rebuilt from the stream notify this column the same way lazily created ones do.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( Object sender )
		{
			// Update the layout Info
			if (this.layoutInfo != null)
			{
				// The layout info comes back from the stream without an owner and must be pointed
				// at this column before it is used.
				this.layoutInfo.InitColumn(this);
				this.layoutInfo.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			}
			if ( null != this.activeCellAppearanceHolder )
				this.activeCellAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

            if (null != this.cellAppearanceHolder)
                this.cellAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
			
			if ( null != this.headerAppearanceHolder )
				this.headerAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

			this.OnDeserialization();
		} //OnDeserialization

		/// <summary>
		/// Provides a us a place to add any code we need to called when this object is deserialized
		/// </summary>
		protected virtual void OnDeserialization()
		{
		}

		#endregion // IDeserializationCallback Members    	

		#endregion // Serialization	
		
		#region Dispose
		/// <summary>
		/// Called when this object has been disposed
		/// </summary>
		protected override void OnDispose( )
		{
			if ( null != this.layoutInfo )
			{
				this.layoutInfo.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				// Layout info is disposed here; the appearance holders are only unhooked and
				// released.
				this.layoutInfo.Dispose( );
				this.layoutInfo = null;
			}
			if ( null != this.cellAppearanceHolder )
			{
				this.cellAppearanceHolder.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				this.cellAppearanceHolder = null;
			}
			if ( null != this.headerAppearanceHolder )
			{
				this.headerAppearanceHolder.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				this.headerAppearanceHolder = null;
			}
		}
		#endregion // Dispose

		#region Editor Events

		#region HookEditorEvents [Internal Method]

		internal void HookEditorEvents( EmbeddableEditorBase editor, bool hook )
		{
			if ( null == editor )
				return;

			if ( hook )
			{
				editor.BeforeEnterEditMode += new CancelEventHandler( OnEditor_BeforeEnterEditMode );
				editor.AfterEnterEditMode += new EventHandler( OnEditor_AfterEnterEditMode );
				editor.BeforeExitEditMode += new BeforeExitEditModeEventHandler( OnEditor_BeforeExitEditMode );
				editor.AfterExitEditMode += new EventHandler( OnEditor_AfterExitEditMode );
				editor.KeyDown += new KeyEventHandler( OnEditor_KeyDown );
				editor.KeyPress += new KeyPressEventHandler( OnEditor_KeyPress );
				editor.KeyUp += new KeyEventHandler( OnEditor_KeyUp );
				editor.ValueChanged += new EventHandler( OnEditor_ValueChanged );
			}
			else
			{
				editor.BeforeEnterEditMode -= new CancelEventHandler( OnEditor_BeforeEnterEditMode );
				editor.AfterEnterEditMode -= new EventHandler( OnEditor_AfterEnterEditMode );
				editor.BeforeExitEditMode -= new BeforeExitEditModeEventHandler( OnEditor_BeforeExitEditMode );
				editor.AfterExitEditMode -= new EventHandler( OnEditor_AfterExitEditMode );
				editor.KeyDown -= new KeyEventHandler( OnEditor_KeyDown );
				editor.KeyPress -= new KeyPressEventHandler( OnEditor_KeyPress );
				editor.KeyUp -= new KeyEventHandler( OnEditor_KeyUp );
				editor.ValueChanged -= new EventHandler( OnEditor_ValueChanged );
			}
		}

		#endregion // HookEditorEvents

		#region OnEditor_* methods

		internal void OnEditor_KeyDown(object sender, KeyEventArgs e)
		{
			UltraTree tree = this.Control;
			if ( null != tree )
				tree.ProcessKeyMessage( KeyMessageType.Cell | KeyMessageType.KeyDown, e );
		}

		internal void OnEditor_KeyPress(object sender, KeyPressEventArgs e)
		{
			UltraTree tree = this.Control;
			if ( null != tree )
				tree.ProcessKeyMessage( KeyMessageType.Cell | KeyMessageType.KeyPress, e );
		}

		internal void OnEditor_KeyUp(object sender, KeyEventArgs e)
		{
			UltraTree tree = this.Control;
			if ( null != tree )
				tree.ProcessKeyMessage( KeyMessageType.Cell | KeyMessageType.KeyUp, e );
		}

		private void OnEditor_ValueChanged( object sender, EventArgs e )
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
			UltraTree tree = this.Control;

			if ( null != editor && null != tree )
			{
				UltraTreeNode node = tree.ActiveNode;
				UltraTreeNodeColumn column = tree.ActiveCellColumn;

				// Indicate that the value related to the editor's active edit cell has changed.
				//
				tree.ActiveCellEditValueChanged = true;

				CellValueChangedEventArgs args = new CellValueChangedEventArgs( node, column, editor );

				// Fire CellValueChanged event.
				// 
				tree.FireEvent( TreeEventIds.CellValueChanged, args );
			}
		}

		internal void OnEditor_BeforeEnterEditMode( object sender, CancelEventArgs e )
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
			UltraTree tree = this.Control;

			if ( null != editor && null != tree )
			{
				UltraTreeNode node = tree.ActiveNode;
				UltraTreeNodeColumn column = tree.ActiveCellColumn;

				BeforeCellEnterEditModeEventArgs _event = new BeforeCellEnterEditModeEventArgs( node, column );

				// Fire BeforeCellEnterEditMode event.
				// 
				tree.FireEvent( TreeEventIds.BeforeCellEnterEditMode, _event );

				e.Cancel = _event.Cancel;

				// A canceled edit unhooks the handlers at once, because AfterExitEditMode, which
				// normally unhooks them, will not follow.
				if ( e.Cancel )
				{
					// If entering edit mode is canceled, unhook from editor's events.
					//
					this.HookEditorEvents( editor, false );
					return;
				}

				// Reset the ActiveCellEditValueChanged flag on the tree.
				//
				tree.ActiveCellEditValueChanged = false;
			}
		}

		internal void OnEditor_AfterEnterEditMode( object sender, EventArgs e )
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
			UltraTree tree = this.Control;

			if ( null != editor && null != tree )
			{
				UltraTreeNode node = tree.ActiveNode;
				UltraTreeNodeColumn column = tree.ActiveCellColumn;

				// Select all the text if the resolved cell click action calls for it.
				// 
				if ( CellClickAction.EditCellSelectText == node.CellClickActionResolved
					&& editor.SupportsSelectableText )
				{
					// The selection is set only when there is text; an empty or null edit text
					// leaves it untouched.
					string editText = editor.CurrentEditText;
					int length = null == editText ? 0 : editText.Length;

					if ( length > 0 )
					{
						editor.SelectionStart = 0;
						editor.SelectionLength = length;
					}
				}

				AfterCellEnterEditModeEventArgs _event = new AfterCellEnterEditModeEventArgs( node, column );

				// Fire AfterEnterEditMode event.
				// 
				tree.FireEvent( TreeEventIds.AfterCellEnterEditMode, _event );
			}
		}

		internal void OnEditor_BeforeExitEditMode( object sender, BeforeExitEditModeEventArgs e )
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
			UltraTree tree = this.Control;

			if ( null != editor && null != tree )
			{
				UltraTreeNode node = tree.ActiveNode;
				UltraTreeNodeColumn column = tree.ActiveCellColumn;

				// Without an active node and column there is nothing to validate, and e.Cancel
				// stays as the editor set it.
				if ( null == node || null == column )
					return;

				BeforeCellExitEditModeEventArgs _event = new BeforeCellExitEditModeEventArgs( node, column, e.ApplyChanges );

				// Fire BeforeCellExitEditMode event.
				// 
				tree.FireEvent( TreeEventIds.BeforeCellExitEditMode, _event );

				e.Cancel = _event.Cancel;

				// If node has been removed, just return.
				// 
				if ( null == node.Control )
					return;

				// Only validate the editor value if it has changed.
				// 
				if ( !tree.ActiveCellEditValueChanged )
					return;

				// Validation runs only when the exit is not canceled and changes are being
				// applied. An exit that discards changes is never blocked by an invalid value.
				if ( !e.Cancel && _event.ApplyChanges )
					e.Cancel = this.BeforeCellExitEditModeHelper( node, column, editor );
			}
		}

		/// <summary>
		/// Validates the edited value before the cell exits edit mode.
		/// </summary>
		/// <param name="node">The node whose cell is being edited.</param>
		/// <param name="column">The column of the cell being edited.</param>
		/// <param name="editor">The editor used to edit the cell.</param>
		/// <returns>True if exiting edit mode should be canceled.</returns>
		internal bool BeforeCellExitEditModeHelper( UltraTreeNode node, UltraTreeNodeColumn column, EmbeddableEditorBase editor )
		{
			TreeNodesCollection parentCollection = node.ParentNodesCollection;
			// While the bound data source is being disposed, the exit is canceled without writing
			// the value into a list that is going away.
			if ( null != node.ListObject && null != parentCollection && parentCollection.IsDataSourceDisposing )
				return true;

			UltraTree tree = node.Control;

			// Set the cancel flag to false.
			//
			bool cancel = false;

			string message = string.Empty;
			Exception exception = null;

			// Use the editor value only if the editor is valid, otherwise use its text.
			//
			object valueReturned;
			// An invalid editor value falls back to the raw edit text, so the error events report
			// what the user typed.
			if ( editor.IsValid )
				valueReturned = editor.Value;
			else
				valueReturned = editor.CurrentEditText;

			bool contentsValidated = ValidateCellContents( editor, out exception, out message );
			// Also take into acount whether the value matches with the column's
			// Nullable setting.
			//
			bool isValueViolationNullableSetting = contentsValidated && ! node.VerifyNullCellValue( this, valueReturned );
			if ( isValueViolationNullableSetting )
				contentsValidated = false;

			if ( contentsValidated )
			{
				// The value may be replaced by the form the column stores for null before it is
				// written.
				node.VerifyNullCellValue( this, valueReturned, out valueReturned );

				try
				{
					// set the value now so events etc.. can access it
					//
					node.SetPendingCellValue( column, valueReturned );
				}
				catch ( Exception ex )
				{
					// A failure to write the pending value is handled like a validation error, and
					// its exception is passed on to DataError.
					contentsValidated = false;
					exception = ex;
				}
			}

			if ( !contentsValidated )
			{
				CellValidationErrorEventArgs args = new CellValidationErrorEventArgs( node, column );

				// Fire CellValidationError event.
				// 
				tree.FireEvent( TreeEventIds.CellValidationError, args );

				if ( args.RaiseDataErrorEvent )
				{
					object value = valueReturned;
					if ( isValueViolationNullableSetting )
					{
						// The message names the column by its resolved text, or by its index when
						// the text is empty. For example, an untitled fourth column is named "3".
						string nullText = this.TextResolved;
						if ( nullText.Length <= 0 )
							nullText = this.Index.ToString( );

						message = Shared.SR.GetString( "ViolatesNullable_Error_Message", nullText );
					}

					DataErrorEventArgs dataError = new DataErrorEventArgs( node, column, exception, value, message );
										
					// Fire the event
					tree.FireEvent( TreeEventIds.DataError, dataError );

					// if the display messagebox property is true, show the MsgBox( )
					if( dataError.DisplayMessageBox )				
						UltraMessageBoxManager.Show( dataError.ErrorTextResolved, Shared.SR.GetString( "DataError_MessageBox_Title" ),
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk );					
				}

				// The editor is restored from the value that is not pending (false), so the edit
				// is thrown away.
				if ( args.RestoreOriginalValue )
				{
					// Restore back the original value.
					//
					editor.Value = node.GetCellValueHelper( column, false );
				}

				// Select all the text in the editor.
				// 
				if ( args.StayInEditMode && editor.SupportsSelectableText )
				{
					editor.SelectionStart = 0;
					editor.SelectionLength = editor.CurrentEditText.Length;
				}

				// Staying in edit mode is what cancels the exit. The caller copies this result
				// into e.Cancel.
				if ( args.StayInEditMode )
				{
					cancel = true;

					// Place focus back into the edit control if it can take focus.
					//
					if( editor.CanFocus )
						editor.Focus( );

					// Dirty and verify the child elements and refresh the control.
					// 
					if ( null != node && null != tree && null != tree.UIElement )
					{
						// The elements are dirtied and verified so a value that was restored or
						// rejected is redrawn at once.
						tree.UIElement.DirtyChildElements( false );
						tree.UIElement.VerifyChildElements( );
						tree.Refresh();
					}
				}
			}

			return cancel;
		}

		internal void OnEditor_AfterExitEditMode( object sender, EventArgs e )
		{
			EmbeddableEditorBase editor = sender as EmbeddableEditorBase;
			UltraTree tree = this.Control;

			if ( null != editor && null != tree )
			{
				UltraTreeNode node = tree.ActiveNode;
				UltraTreeNodeColumn column = tree.ActiveCellColumn;

				// Unhook from the editor's events.
				//
				HookEditorEvents( editor, false );

				AfterCellExitEditModeEventArgs _event = new AfterCellExitEditModeEventArgs( node, column );

				// Fire CellAfterExitEditMode event.
				// 
				tree.FireEvent( TreeEventIds.AfterCellExitEditMode, _event );
			}
		}

		#endregion // OnEditor_* methods

		#region ValidateCellContents

		private bool ValidateCellContents( EmbeddableEditorBase editor, out Exception exception, out string message )
		{
			message = string.Empty;
			exception = null;

			object valueReturned = null;
			
			bool returnValue = true;
			try
			{
				string textValidationErrorMessage;
				// A null editor value counts as DBNull, so the conversion below treats an empty
				// cell as a database null.
				if ( editor.IsValidValue( out textValidationErrorMessage ) )
					valueReturned = null != editor.Value ? editor.Value : DBNull.Value;
				else
				{
					message = textValidationErrorMessage;
					valueReturned = editor.CurrentEditText;

					returnValue = false;
				}
			}
			catch ( DataFilterException )
			{
				// A DataFilterException is rethrown and not turned into a validation failure.
				throw;
			}
			catch ( Exception e )
			{
				// Any other exception is recorded but does not by itself fail validation. The
				// conversion below decides.
				exception = e;
			}

			// Attempt to convert the value returned into the data type
			// of the column.
			//
			UltraTree tree = this.Control;
			UltraTreeNode activeNode = null != tree ? tree.ActiveNode : null;
			// A failed conversion fails validation even when the editor accepted the value. The
			// message comes from the conversion step.
			if ( null == this.ConvertValueToDataType( activeNode, valueReturned, out message ) )
				returnValue = false;

			return returnValue; 
		}

		#endregion // ValidateCellContents

		#region ConvertValueToDataType

		/// <summary>
		/// Converts the specified object to the data type of the column.
		/// </summary>
		/// <param name="node">The node whose bound property is used for the conversion.</param>
		/// <param name="valueToConvert">The value to convert.</param>
		/// <param name="message">Receives the error message if the conversion fails.</param>
		/// <returns>The converted value, or null if it could not be converted.</returns>
		internal object ConvertValueToDataType( UltraTreeNode node, object valueToConvert, out string message )
		{
			message = string.Empty;

			// If the DataType is object, just return the valueToConvert as is. Otherwise
			// InvalidCast exception is thrown.
			//
			if ( this.DataType == typeof( object ) )
				return null != valueToConvert ? valueToConvert : DBNull.Value;

			bool hitAnException = false;
			
			object ret = null;

			PropertyDescriptor pd = null == node ? null : node.GetBoundPropertyDescriptor( this );

			// DBNull passes through untouched, whatever the data type.
			if ( valueToConvert is DBNull )
				ret = valueToConvert;
			else if ( null == pd )
			{
				// First try the quickest method which will always work if the data type of the
				// valueToConvert is the same as the data type of this column.
				//
				if ( null != valueToConvert && valueToConvert.GetType( ) == this.DataType )
                {
                    // An exact type match returns at once, skipping conversion and leaving the
                    // message empty.
                    return valueToConvert;
                }


				if ( null == ret )
				{
					// Try converting using this column's data type and the 
					// format provider.
					//
					try
					{
						// This tries with the provider first and then without it. The later
						// attempt runs only while the result is still null.
						ret = Convert.ChangeType( valueToConvert, this.DataType, this.FormatProvider );
					}
					catch ( Exception )
					{
						// Sometimes converting with the format provider fails while converting it 
						// without the format provider succeeds.
						//
						hitAnException = true;
					}
				}

				if ( null == ret )
				{
					// Try converting without the format provider.
					//
					try
					{
						ret = Convert.ChangeType( valueToConvert, this.DataType );
					}
					catch ( Exception )
					{
						hitAnException = true;
					}
				}
			}
			else
			{
				// Values already of the bound property's type, or assignable to it, are used as
				// they are.
				if ( null != valueToConvert && valueToConvert.GetType( ) == pd.PropertyType )
					ret = valueToConvert;
				else if ( null != valueToConvert && null != pd.PropertyType && pd.PropertyType.IsInstanceOfType( valueToConvert ) )
					ret = valueToConvert;
				else if ( ( valueToConvert is string || this.DataType == typeof( string ) )  // if handling  a string OR
					|| ( null != valueToConvert && pd.Converter.CanConvertFrom( valueToConvert.GetType( ) ) ) ) // the converter can handle the conversion type
				{
					// try using the property's type converter
		
					try
					{
						// The provider is passed as a culture only when it is a CultureInfo;
						// otherwise the converter receives null.
						ret = pd.Converter.ConvertFrom( null, FormatProvider as System.Globalization.CultureInfo, valueToConvert );
					}
					catch ( Exception )
					{
						hitAnException = true;
					}
				}

				// Four attempts fall back in order: converter with culture, ChangeType with
				// provider, converter without culture, ChangeType without provider. Each runs only
				// while ret is still null.
				if ( null == ret )
				{
					// try changing to the data type of the column using the format provider
					try
					{
						ret = Convert.ChangeType( valueToConvert, this.DataType, this.FormatProvider );
					}
					catch ( Exception )
					{
						hitAnException = true;
					}
				}

				if ( null == ret )
				{
					// try using the property's type converter without a culture
					try
					{
						ret = pd.Converter.ConvertFrom( valueToConvert );
					}
					catch ( Exception )
					{
						hitAnException = true;
					}
				}

				if ( null == ret )
				{
					// try changing to the data type of the column without the format provider
					try
					{
						ret = Convert.ChangeType( valueToConvert, this.DataType );
					}
					catch ( Exception )
					{
						hitAnException = true;
					}
				}
			}

			// Report an error.
			//
			if ( hitAnException )
			{
				// For example, the text "abc" in an Int32 column gives the types "System.String"
				// and "System.Int32".
				string src = null != valueToConvert ? valueToConvert.GetType( ).ToString( ) : "(null)";
				string dest = null == pd ? this.DataType.ToString( ) : pd.PropertyType.ToString( );
				message = Shared.SR.GetString( "DataErrorUnableToConvert", src, dest );
			}

			// Null means the value could not be converted. Callers treat null as failure.
			return ret;
		}

		#endregion // ConvertValueToDataType

		#endregion // Editor Events

		#region ISelectableItem Members
		bool Infragistics.Shared.ISelectableItem.IsSelected
		{
			// A column always reports itself as selected; whether it is selectable and draggable
			// follows the resolved AllowMoving.
			get { return true; }
		}

		bool Infragistics.Shared.ISelectableItem.IsSelectable
		{
			get { return this.SettingsResolved.AllowMoving; }
		}

		bool Infragistics.Shared.ISelectableItem.IsDraggable
		{
			get { return this.SettingsResolved.AllowMoving; }
		}

		bool Infragistics.Shared.ISelectableItem.IsTabStop
		{
			get { return false; }
		}
		#endregion

		#region IAdjustableLayoutItem Members

		#region ApplyAdjustment

		void IAdjustableLayoutItem.ApplyAdjustment(Point delta, UIElement dragElement)
		{
			// The span resize flag is cleared before the drag ends, so a later adjustment is
			// treated as a normal resize.
			if (this.isSpanResizing)
			{
				this.isSpanResizing = false;
				UltraTree grid = this.Control;
				Point p = grid.PointToClient(System.Windows.Forms.Control.MousePosition);
				// The current mouse position, in tree coordinates, ends the span drag. The delta
				// is not used.
				grid.GridBagLayoutDragManager.ColumnSpanResizeDragEnd(p, dragElement, this.HeaderLayoutItem, this.CellLayoutItem);
			}
			else
			{
				ColumnSet.LayoutManager.ResizeColumn(dragElement, delta);
			}
		}

		#endregion //ApplyAdjustment

		#region GetAdjustmentRange

		void IAdjustableLayoutItem.GetAdjustmentRange(Point point, out UIElementAdjustmentRangeParams range, UIElement element, LayoutItemResizeDirection resizeDirection)
		{
			this.LayoutInfo.GetAdjustmentRange(element, point, resizeDirection, out range);

			if (this.isSpanResizing)
			{
				// During a span resize the adjustment bars are cleared, so the span drag manager
				// provides the feedback.
				range.leftRightAdjustmentBar = System.Drawing.Rectangle.Empty;
				range.upDownAdjustmentBar = System.Drawing.Rectangle.Empty;
				ILayoutItem cell = null;
				if (element is UltraTreeNodeCellUIElement)
					cell = this.CellLayoutItem;
				else
					cell = this.HeaderLayoutItem;

				if (cell != null)
				{
					// Example: top 10, minimum height 20, bottom 50 gives 10 + 20 - 50 = -20, so
					// the edge can move up at most 20 pixels. A cell already below its minimum
					// height gives a positive number, which clamps to 0.
					range.maxDeltaUp = Math.Min(0, element.Rect.Top + cell.MinimumSize.Height - element.Rect.Bottom);
				}
			}
		}

		#endregion //GetAdjustmentRange

		#region SupportsLeftRightAdjustmentsFromPoint

		bool IAdjustableLayoutItem.SupportsLeftRightAdjustmentsFromPoint(Point point, bool header)
		{
			UltraTree grid = this.Control;
			if (grid != null && grid.GridBagLayoutDragManager.IsInSpanResizeMode)
			{
				if (header && !this.SettingsResolved.CanSpanResizeHeaderHorizontal)
					return false;
				if (!header && !this.SettingsResolved.CanSpanResizeCellHorizontal)
					return false;
			}
			else
			{
				if (header && !this.SettingsResolved.CanResizeHeaderHorizontal)
					return false;

				if (!header && !this.SettingsResolved.CanResizeCellHorizontal)
					return false;
			}
			return true;
		}

		#endregion //SupportsLeftRightAdjustmentsFromPoint

		#region SupportsUpDownAdjustmentsFromPoint

		bool IAdjustableLayoutItem.SupportsUpDownAdjustmentsFromPoint(Point point, bool header)
		{
			UltraTree grid = this.Control;
			if (grid != null && grid.GridBagLayoutDragManager.IsInSpanResizeMode)
			{
				if (header && !this.SettingsResolved.CanSpanResizeHeaderVertical)
					return false;
				if (!header && !this.SettingsResolved.CanSpanResizeCellVertical)
					return false;
			}
			else
			{
				if (header && !this.SettingsResolved.CanResizeHeaderVertical)
					return false;

				if (!header && !this.SettingsResolved.CanResizeCellVertical)
					return false;
			}
			return true;
		}

		#endregion //SupportsUpDownAdjustmentsFromPoint

		#region CanStartAdjustment

		bool IAdjustableLayoutItem.CanStartAdjustment(System.Windows.Forms.MouseEventArgs e, bool allowSpanResize, System.Windows.Forms.Orientation resizeDirection, UIElement element)
		{
			UltraTree grid = this.Control;

			// Resizing is refused while a cell is being edited.
			if (grid != null && grid.IsCellInEditMode)
				return false;

			if (grid != null && grid.GridBagLayoutDragManager.IsInSpanResizeMode)
			{
				if (allowSpanResize)
				{
					// The flag is set here and is the only thing that sends the later delta, apply
					// and abort calls to the span drag manager.
					this.isSpanResizing = true;
					bool isHorizontal = (resizeDirection == System.Windows.Forms.Orientation.Horizontal);
					this.Control.GridBagLayoutDragManager.ColumnSpanResizeDragStart(this, isHorizontal, element);
				}
				else
				{
					// In span resize mode, items that do not allow span resizing cannot start any
					// adjustment.
					return false;
				}
			}

			return true;
		}

		#endregion //CanStartAdjustment

		#region OnNewDeltaX

		void IAdjustableLayoutItem.OnNewDeltaX(int newDeltaX, UIElement element)
		{
			UltraTree grid = this.Control;

			if (this.isSpanResizing)
			{
				// Span resizing follows the live mouse position; the delta argument is ignored.
				Point p = grid.PointToClient(System.Windows.Forms.Control.MousePosition);
				grid.GridBagLayoutDragManager.ColumnSpanResizeDragMove(p, element, this.HeaderLayoutItem, this.CellLayoutItem);
			}
		}

		#endregion //OnNewDeltaX

		#region OnNewDeltaY

		void IAdjustableLayoutItem.OnNewDeltaY(int newDeltaX, UIElement element)
		{
			UltraTree grid = this.Control;

			if (this.isSpanResizing)
			{
				Point p = grid.PointToClient(System.Windows.Forms.Control.MousePosition);
				grid.GridBagLayoutDragManager.ColumnSpanResizeDragMove(p, element, this.HeaderLayoutItem, this.CellLayoutItem);
			}
		}

		#endregion //OnNewDeltaY

		#region GetAdjustableCursor

		Cursor IAdjustableLayoutItem.GetAdjustableCursor(Point point, bool allowSpanResize, LayoutItemResizeDirection resizeDirection)
		{
			UltraTree grid = this.Control;

			if (allowSpanResize && grid != null && grid.GridBagLayoutDragManager.IsInSpanResizeMode)
			{
				// There is no span resize cursor for a diagonal drag.
				if (resizeDirection == LayoutItemResizeDirection.Diagnonal)
					return null;
				else if (resizeDirection == LayoutItemResizeDirection.LeftRight)
					return grid.SpanResizeCursorHorz;
				else
					return grid.SpanResizeCursorVert;
			}

			return null;
		}
		#endregion //GetAdjustableCursor

		#region OnElementAdjustmentAborted

		void IAdjustableLayoutItem.OnElementAdjustmentAborted()
		{
			if (this.isSpanResizing)
			{
				this.isSpanResizing = false;

				// This assumes the column is still in a tree, since a span resize can only start
				// through one.
				this.Control.GridBagLayoutDragManager.ColumnSpanResizeDragAbort();
			}
		}

		#endregion //OnElementAdjustmentAborted

		#endregion //IAdjustableLayoutItem Members

		#region IValueListsCollectionProvider Members

		Control IValueListsCollectionProvider.Control
		{
			get { return this.Control; }
		}

		ValueListsCollection IValueListsCollectionProvider.ValueLists
		{
			// The column provides no value lists of its own.
			get { return null; }
		}

		#endregion

		#region EditorComponent
		/// <summary>
		/// The component that will be used as an editor. If this is set, it is used for editing columns of all data types.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// This property specifies a component to be used while editing the columns' contents in the grid. If this is set, it is used for editing columns of all data types. When this facility is not used, the grid examines the <b>DataType</b> of a column and determines the editor (and editing control) to be used based on the column's <b>DataType</b>. When a cell is in edit mode, the grid collects the value from the active editor component and sets the value when its time to exit edit mode. Note that the active component is controlling the behavior of this grid in the place of the cell.
		/// </p>
		/// </remarks>
		[TypeConverter(typeof(EmbeddableEditorBase.EmbeddableEditorComponentConverter))]
		[LocalizedDescription("LD_P_UltraTreeNodeColumn_EditorComponent")]
		[LocalizedCategory("LC_Behavior")]
		public System.ComponentModel.Component EditorComponent
		{
			get
			{
				// This works the same way as ValueList. The name is resolved only once the tree is
				// ready, and only a component that implements IProvidesEmbeddableEditor is
				// accepted.
				if (null == this.editorComponent
					&& null != this.editorComponentName)
				{
					UltraTree tree = this.Control;
					if (null != tree && !tree.Initializing
						&& !tree.Disposing && !tree.IsDisposed)
					{
						try
						{
							UIPermission uiPermission = new UIPermission(UIPermissionWindow.AllWindows);

							// Sometimes assert can fail because there might be callers in the stack.
							// Since this is just UI permissions we shouldn't throw any exceptions.
							//
							if (Utilities.CanAssert)
								uiPermission.Assert();

							System.Windows.Forms.Control containerControl = tree.EditorControlContainer;

							System.ComponentModel.Component foundComponent = null;

							if (null != containerControl)
								foundComponent = Utilities.FindContainedComponentByName(containerControl, this.editorComponentName);

							if (foundComponent is IProvidesEmbeddableEditor)
								this.editorComponent = foundComponent;

							// Clear editorComponentName to indicate that we've resolved the Value
							// from the EditorComponentName.
							//
							this.editorComponentName = null;
						}
						catch (System.Security.SecurityException)
						{
							// If the property retrieval fails then just continue.
							//
						}
					}
				}

				return this.editorComponent;
			}
			set
			{
				if (value != this.editorComponent)
				{
					// If the value is non-null and not a IProvidesEmbeddableEditor, throw an argument exception
					if (null != value && !(value is IProvidesEmbeddableEditor))
						throw new ArgumentException(Shared.SR.GetString("LER_Exception_ComponentMustImplementIProvidesEmbeddableEditor"));

					this.editorComponent = value;

					// Clear the cached value to prevent the component from being reloaded from 
					// the serialized value.
					//
					this.editorComponentName = null;
					this.NotifyPropChange(PropertyIds.EditorComponent);
				}
			}
		}
		#endregion //EditorComponent

		#region ShouldSerializeEditorComponent

		/// <summary>
		/// Returns true if the EditorComponent property needs to be serialized.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeEditorComponent( )
		{
			return null != this.editorComponent;
		}

		#endregion // ShouldSerializeEditorComponent

		#region ResetEditorComponent

		/// <summary>
		/// Called by the Infragistics Visual Editor to reset the EditorComponent property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetEditorComponent()
		{
			this.EditorComponent = null;
		}
		#endregion //ResetEditorComponent
	}
}
