using System;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Data;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.Design;
using Infragistics.Win;

using Infragistics.Win.CalcEngine;

using Infragistics.Win.Layout;
using Infragistics.Shared;


namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn :  
			Shared.KeyedSubObjectBase,
		    System.Runtime.Serialization.ISerializable,
			IValueListsCollectionProvider,
            Infragistics.Win.Layout.ILayoutChildItem,
            Infragistics.Win.Layout.ILayoutItem,
            Infragistics.Win.Layout.IGridBagConstraint,
            IEditType,
			CalcEngine.IFormulaProviderEx,
			CalcEngine.IFormulaProvider,
            IProvideRowLayoutColumnInfo
    {
        #region ConvertObjectToBoolean

        /// <summary>
        /// Maps the bool-like values a check cell may hold to a nullable bool; null, DBNull,
        /// Indeterminate, DefaultableBoolean.Default and any unrecognised type all give null.
        /// </summary>
        private System.Nullable<bool> ConvertObjectToBoolean( object objValue )
        {
            if (objValue is DBNull || objValue == null)
                return null;

            // Boxing a nullable bool with a value yields a plain boxed bool, so this cast covers
            // both cases.
            if ( objValue is bool || objValue is System.Nullable<bool> )
                return (System.Nullable<bool>)objValue;

            if ( objValue is System.Windows.Forms.CheckState )
            {
                switch( (System.Windows.Forms.CheckState)objValue )
                {
                    case CheckState.Unchecked:
                        return false;

                    case CheckState.Checked:
                        return true;

                    case CheckState.Indeterminate:
                        return null;

                    default:
                        break;
                }
            }

            if ( objValue is DefaultableBoolean )
            {
                switch( (DefaultableBoolean)objValue )
                {
                    case DefaultableBoolean.True:
                        return true;

                    case DefaultableBoolean.False:
                        return false;

                    default:
                        return null;
                }
            }

            return null;
        }

        #endregion // ConvertObjectToBoolean

        #region UpdateHeaderCheckBox

        /// <summary>
        /// Invalidates the cached header check state for the scope the synchronization setting
        /// names: the whole band, or only the given rows collection. rows is used only in the
        /// RowsCollection case.
        /// </summary>
        internal void UpdateHeaderCheckBox( RowsCollection rows )
        {
            if ( !this.IsHeaderCheckBoxVisible )
                return;

            HeaderCheckBoxSynchronization synchronization = this.HeaderCheckBoxSynchronizationResolved;

            switch ( synchronization )
            {
                case HeaderCheckBoxSynchronization.None:
                    return;

                case HeaderCheckBoxSynchronization.Band:
                {
                    this.Band.DirtyCheckStateCacheValidEntry( this );
                    this.DirtyHeaderUIElements( null );
                    break;
                }
                case HeaderCheckBoxSynchronization.RowsCollection:
                {
                    rows.DirtyCheckStateCacheValidEntry( this );
                    this.DirtyHeaderUIElements( rows );
                    break;
                }
            }
        }

        #endregion // UpdateHeaderCheckBox

        #region LevelResolved

		internal int LevelResolved
		{
			get
			{
				// In group layout mode, level is always 0 
				//
				if ( null != this.Band && RowLayoutStyle.GroupLayout == this.Band.RowLayoutStyle )
					return 0;

				return this.Level;
			}
		}

        #endregion // LevelResolved

        #region Property Methods

        #region IsSelectable
        internal bool IsSelectable
		{
			get 
			{
				// A hidden column or one with a disabled header can never be selected.
				return !this.HiddenResolved && this.Header.Enabled;
			}
		}
        #endregion IsSelectable


        #endregion

        #region IProvideRowLayoutColumnInfo Members

        UltraGridBand IProvideRowLayoutColumnInfo.Band { get { return this.Band; } }

        Infragistics.Win.Layout.ILayoutItem IProvideRowLayoutColumnInfo.ContentLayoutItem { get { return this; } }

        HeaderBase IProvideRowLayoutColumnInfo.Header { get { return this.Header; } }

        Infragistics.Win.Layout.IGridBagConstraint IProvideRowLayoutColumnInfo.HeaderConstraint { get { return this; } }

        Infragistics.Win.Layout.ILayoutItem IProvideRowLayoutColumnInfo.HeaderLayoutItem { get { return this.Header; } }

        System.Drawing.Size IProvideRowLayoutColumnInfo.MinimumHeaderSize { get { return this.MinimumSize; } }

        System.Drawing.Size IProvideRowLayoutColumnInfo.MinimumSize { get { return this.MinimumSize; } }

        System.Drawing.Size IProvideRowLayoutColumnInfo.PreferredHeaderSize { get { return this.CardLabelSize; } }

        System.Drawing.Size IProvideRowLayoutColumnInfo.PreferredSize { get { return this.PreferredSize; } }

        Infragistics.Win.Layout.ILayoutItem IProvideRowLayoutColumnInfo.ResizeLayoutItem { get { return this; } }

        RowLayoutColumnInfo IProvideRowLayoutColumnInfo.RowLayoutColumnInfo { get { return this.RowLayoutColumnInfo; } }

        #endregion

        #region ILayoutChildItem Members

        Infragistics.Win.Layout.ILayoutGroup Infragistics.Win.Layout.ILayoutChildItem.AssociatedGroup
        {
            get { return null; }
        }

        Infragistics.Win.Layout.ILayoutGroup Infragistics.Win.Layout.ILayoutChildItem.ParentGroup
        {
            get
            {
                return UltraGridGroup.GetLayoutGroup( this.Band, this );
            }
        }

        Infragistics.Win.Layout.ILayoutGroup Infragistics.Win.Layout.ILayoutChildItem.GetDropGroup( Infragistics.Win.Layout.GridBagLayoutDragStrategy.DropLocation dropLocation )
        {
            return ((Infragistics.Win.Layout.ILayoutChildItem)this).ParentGroup;
        }

        #endregion

        #region GetNullValue

		/// <summary>
		/// Resolves the value to store when a cell is emptied and whether null is accepted. Order:
		/// an explicit Nullable setting, then an UltraDataSource column, then a DataColumn, then
		/// string and nullable types, and DBNull as the last resort.
		/// </summary>
		internal object GetNullValue(out string message, ref bool canAcceptNull, Nullable nullable )
        {
            message        = string.Empty;

            switch (nullable)
            {
                case Nullable.Automatic   :
                    break;
                case Nullable.Null        :
                    canAcceptNull = true;
                    return DBNull.Value;
                case Nullable.EmptyString :
                    canAcceptNull = true;
                    return string.Empty;
                case Nullable.Nothing     :
                    canAcceptNull = true;
                    return null;
                // Disallow is the only path that sets message; the caption is included so the
                // error names the column.
                case Nullable.Disallow    :
					message        = Shared.ResourceStrings.GetString("DataErrorCellUpdateEmptyValueNotAllowed", this.Header.Caption);
                    canAcceptNull = false;
                    return null;
            }

			if ( this.PropertyDescriptor is Infragistics.Win.UltraWinDataSource.IUltraDataColumn )
			{
				canAcceptNull = ((Infragistics.Win.UltraWinDataSource.IUltraDataColumn)this.PropertyDescriptor).AllowDBNull;
				return System.DBNull.Value;
			}

			DataColumn dc = this.GetDataColumn();

			if ( null != dc )
			{
				canAcceptNull = dc.AllowDBNull;

				// A string column that disallows DBNull still accepts an empty string, so emptying
				// the cell succeeds instead of failing the DataColumn constraint.
				if ( ! canAcceptNull && this.DataType == typeof(string) )
				{
					canAcceptNull = true;
					return string.Empty;
				}

				return System.DBNull.Value;
			}

			// Bound string columns without a DataColumn take an empty string; unbound columns with
			// no property descriptor fall through to the checks below.
			if ( this.propertyDescriptor != null && this.DataType == typeof(string) )
			{
				canAcceptNull = true;
				return string.Empty;
			}

			// If this is a nullable type then allow null
			//
			if ( Utilities.IsNullableType( this.DataType ) )
			{
				canAcceptNull = true;
				return null;
			}

			// In all other cases return DBNull and indicate it is OK
			// if the caller wants to convert it to a null type.
			//
			canAcceptNull = true;
			return System.DBNull.Value;
		}

        #endregion // GetNullValue

		#region EditorComponent

		/// <summary>
		/// Gets or sets the IProvidesEmbeddableEditor implementing object that this column is using to determine the editor.
		/// </summary>
		/// <remarks>
		/// <para class="body">Setting this property overrides the <see cref="UltraGridColumn.Editor"/>, <see cref="EditorControl"/> and <see cref="UltraGridOverride.EditorComponent"/> 
		/// properties. Resetting this property to a null reference (Nothing in VB) will return the resolution order back to using the <see cref="UltraGridColumn.Editor"/> property.
		/// The purpose of this property is to allow you to indirectly specify an editor via another object having its own EmbeddableEditor specified (like the EmbeddableUIElementBase object) 
		/// without actually extracting out the EmbeddableEditor object on that object and assigning it to the Editor property.</para> 
		/// </remarks>
		[ LocalizedDescription( "LD_UltraGridColumnTypeConverter_P_EditorComponent" ) 
		 , TypeConverter( typeof( EmbeddableEditorBase.EmbeddableEditorComponentConverter ) )
		]
		public System.ComponentModel.Component EditorComponent
		{
			get
			{
				// A component name is kept when the component was not yet resolvable, as during
				// deserialization; it is looked up by name on first read and then cleared, so the
				// search runs once whether or not it succeeds.
				if ( null == this.editorComponent && !string.IsNullOrEmpty( this.editorComponentName ) )
				{
					// At design time the name is left unresolved and kept, so it is still
					// serialized.
					if ( this.IsInDesigner )
						return null;

					System.Windows.Forms.Control rootControl = GridUtils.GetRootControlForSearching( this.Layout != null ? this.Layout.Grid : null );

					Component comp = Utilities.FindContainedComponentByName( rootControl, this.editorComponentName );

					// When EditorComponent is set, make sure that the set editor can be used to
					// edit the cells of this column.
					// 
					if ( comp is IProvidesEmbeddableEditor && this.IsEditorAppropriate( ( (IProvidesEmbeddableEditor)comp ).Editor ) )
					{
						this.InternalSetEditorComponent( comp );
					}

					this.editorComponentName = null;
				}

				return this.editorComponent;
			}
			set
			{
				if ( this.editorComponent != value )
				{
					if ( null != value && !( value is IProvidesEmbeddableEditor ) )
						throw new ArgumentException( Shared.ResourceStrings.GetString( "LE_ArgumentException_316" ),
							Shared.ResourceStrings.GetString( "LE_ArgumentException_317" ) );

					// When EditorComponent is set, make sure that the set editor can be used to
					// edit the cells of this column.
					// 
					if ( null != this.Layout && null != this.Layout.Grid && ! this.Layout.Grid.Initializing )
					{
						IProvidesEmbeddableEditor providesEditor = value as IProvidesEmbeddableEditor;
						if ( null != providesEditor )
						{
							EmbeddableEditorBase editor = providesEditor.Editor;

							if ( ! this.IsEditorAppropriate( editor ) )
								throw new ArgumentException( Shared.ResourceStrings.GetString("LER_Exception_338", providesEditor.GetType().Name),
									Shared.ResourceStrings.GetString( "LER_ArguementException_317" ) );
						}
					}

					this.InternalSetEditorComponent( value );
				}
			}
		}

		/// <summary>
		/// Determines whether to serialize the EditorComponent property
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeEditorComponent()
		{
			return null != this.editorComponent || ( null != this.editorComponentName && ( editorComponentName.Length > 0 ) );
		}

		/// <summary>
		/// Resets the EditorComponent property to its default value.
		/// </summary>
		protected void ResetEditorComponent()
		{
			this.InternalSetEditorComponent( null );
		}

		// Returns the editor component or the control used to lookup the editor object.
		//
		internal System.ComponentModel.Component EditorComponentResolved
		{
			get
			{
				return null != this.EditorComponent ? this.EditorComponent : this.EditorControl;
			}
		}

		/// <summary>
		/// Moves the Disposed handler from the old component to the new one, so a disposed editor
		/// component resets the property and is not held by the column.
		/// </summary>
		private void InternalSetEditorComponent( System.ComponentModel.Component component )
		{
			// Remove the old editor.
			//
			if ( null != this.editorComponent )
				this.editorComponent.Disposed -= new EventHandler( this.OnEditorComponentDisposed );

			this.editorComponent = component;

			// Hook the new editor.
			//
			if ( null != this.editorComponent )
				this.editorComponent.Disposed += new EventHandler( this.OnEditorComponentDisposed );

			// The resolved editor depends on this component, so the cached default editor must be
			// rebuilt.
			this.DirtyDefaultEditor( );
		}

		private void OnEditorComponentDisposed( object sender, EventArgs e )
		{
			this.ResetEditorComponent( );
		}

		#endregion	//EditorComponent

        #region GroupByRowConnectorAppearance

        /// <summary>
        /// Provides access to the GroupByRowConnectorAppearance object which allows the appearance of associated group-by row connectors to be customized.
        /// </summary>
        /// <remarks>
        /// <p class="body">You can use this appearance object to specify the foreground color used
        /// when drawing the group-by row connectors that are associated with the groupby column.</p>
        /// <seealso cref="UltraGridOverride.GroupByRowConnectorAppearance"/>
        /// </remarks>
        [ CategoryKey("LC_Appearance"),
          LocalizedDescription("LD_UltraGridOverride_P_GroupByRowConnectorAppearance"),
          DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase GroupByRowConnectorAppearance
        {
            get
            {
                if (this.groupByRowConnectorAppearanceHolder == null)
                {
                    this.groupByRowConnectorAppearanceHolder = new AppearanceHolder();
                    this.groupByRowConnectorAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                // The holder is re-pointed at the layout's appearance collection on each access,
                // since the column may gain a layout after the holder was created.
                if (this.Layout != null)
                    this.groupByRowConnectorAppearanceHolder.Collection = Layout.Appearances;

                return this.groupByRowConnectorAppearanceHolder.Appearance;
            }

            set
            {
                // Assigns when no appearance is set yet, even if value equals the current one, so
                // a first assignment always raises the change notification.
                if (this.groupByRowConnectorAppearanceHolder == null ||
                    this.groupByRowConnectorAppearanceHolder.HasAppearance == false ||
                    value != this.groupByRowConnectorAppearanceHolder.Appearance) 
                {
                    if (this.groupByRowConnectorAppearanceHolder == null)
                    {
                        this.groupByRowConnectorAppearanceHolder = new AppearanceHolder();
                        this.groupByRowConnectorAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    if (this.Layout != null)
                        this.groupByRowConnectorAppearanceHolder.Collection = Layout.Appearances;

                    this.groupByRowConnectorAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(PropertyIds.GroupByRowConnectorAppearance);
                }
            }
        }

        /// <summary>
        /// Indicates whether the property has been set
        /// </summary>
        [ 
            Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        internal bool HasGroupByRowConnectorAppearance
        {
            get
            {
                return	this.groupByRowConnectorAppearanceHolder == null ? false : 
                    this.groupByRowConnectorAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Determines whether to serialize the property. Used by the property browser.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeGroupByRowConnectorAppearance()
        {
            return this.HasGroupByRowConnectorAppearance ?
                this.groupByRowConnectorAppearanceHolder.ShouldSerialize() : false;

        }

        /// <summary>
        /// Resets the property to its default value
        /// </summary>
        public void ResetGroupByRowConnectorAppearance()
        {
            if (this.HasGroupByRowConnectorAppearance)
            {
                this.groupByRowConnectorAppearanceHolder.Reset();
                this.NotifyPropChange(PropertyIds.GroupByRowConnectorAppearance);
            }
        }
        #endregion GroupByRowConnectorAppearance

        #region GroupByRowAppearance

        /// <summary>
        /// Provides access to the GroupByRowAppearance object which allows the appearance of the group-by rows associated with this column to be customized.
        /// </summary>
        [ CategoryKey("LC_Appearance") ,
          LocalizedDescription("LD_UltraGridColumn_P_GroupByRowAppearance"),
          DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AppearanceBase GroupByRowAppearance
        {
            get
            {
                if (this.groupByRowAppearanceHolder == null)
                {
                    this.groupByRowAppearanceHolder = new AppearanceHolder();
                    this.groupByRowAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                if (this.Layout != null)
                    this.groupByRowAppearanceHolder.Collection = Layout.Appearances;

                return this.groupByRowAppearanceHolder.Appearance;
            }

            set
            {
                if (this.groupByRowAppearanceHolder == null ||
                    this.groupByRowAppearanceHolder.HasAppearance == false ||
                    value != this.groupByRowAppearanceHolder.Appearance) 
                {
                    if (this.groupByRowAppearanceHolder == null)
                    {
                        this.groupByRowAppearanceHolder = new AppearanceHolder();
                        this.groupByRowAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    if (this.Layout != null)
                        this.groupByRowAppearanceHolder.Collection = Layout.Appearances;

                    this.groupByRowAppearanceHolder.Appearance = value;

                    this.NotifyPropChange(PropertyIds.GroupByRowAppearance);
                }
            }
        }

        /// <summary>
        /// Indicates whether the property has been set
        /// </summary>
        [ 
            Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        internal bool HasGroupByRowAppearance
        {
            get
            {
                return	this.groupByRowAppearanceHolder == null ? false : 
                    this.groupByRowAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Determines whether to serialize the property. Used by the property browser.
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeGroupByRowAppearance()
        {
            return this.HasGroupByRowAppearance ?
                this.groupByRowAppearanceHolder.ShouldSerialize() : false;

        }

        /// <summary>
        /// Resets the property to its default value
        /// </summary>
        public void ResetGroupByRowAppearance()
        {
            if (this.HasGroupByRowAppearance)
            {
                this.groupByRowAppearanceHolder.Reset();
                this.NotifyPropChange(PropertyIds.GroupByRowAppearance);
            }
        }
        #endregion GroupByRowAppearance

		#region FilterOperandDropDownItems

		/// <summary>
		/// Specifies the default dropdown items to be displayed in the filter row.
		/// </summary>
        [ CategoryKey("LC_Behavior"),
          LocalizedDescription("LD_UltraGridOverride_P_FilterDropDownOperands")]
		[ Editor( typeof(DefaultableFlagsEnumUITypeEditor), typeof(UITypeEditor) ) ]
		public FilterOperandDropDownItems FilterOperandDropDownItems
        {
			get
            {
				return this.filterOperandDropDownItems;
            }

			set
			{
				if ( this.filterOperandDropDownItems == value )
					return;

				GridUtils.ValidateEnum( "FilterDropDownOperands", typeof( FilterOperandDropDownItems ), value );		

				this.filterOperandDropDownItems = value;

				this.NotifyPropChange( PropertyIds.FilterOperandDropDownItems );
			}
        }

		/// <summary>
		/// Resolution order: the column's own value, then the band override, then the layout
		/// override; if none is set, every item except the default flag is shown.
		/// </summary>
		internal FilterOperandDropDownItems FilterOperandDropDownItemsResolved
		{
			get
            {
				if ( this.ShouldSerializeFilterOperandDropDownItems( ) )
					return this.FilterOperandDropDownItems;

				if ( this.Band.HasOverride &&
					this.Band.Override.ShouldSerializeFilterOperandDropDownItems( ) )
					return this.Band.Override.FilterOperandDropDownItems;

				if ( this.Layout.HasOverride &&
					this.Layout.Override.ShouldSerializeFilterOperandDropDownItems( ) )
					return this.Layout.Override.FilterOperandDropDownItems;

				// Built from flags because Default is a sentinel for not set and cannot stand for
				// a real item list.
				return FilterOperandDropDownItems.Blanks | FilterOperandDropDownItems.NonBlanks |
					FilterOperandDropDownItems.Custom | FilterOperandDropDownItems.CellValues |
					FilterOperandDropDownItems.All;
            }
		}

		/// <summary>
		/// Returns whether the FilterOperandDropDownItems property should be persisted.
		/// </summary>
		/// <returns>Returns true if the FilterOperandDropDownItems is not set to the default value.</returns>
		protected internal bool ShouldSerializeFilterOperandDropDownItems( )
		{
			return ( FilterOperandDropDownItems.Default != this.filterOperandDropDownItems );
		}

		/// <summary>
		/// Resets the FilterOperandDropDownItems property.
		/// </summary>
		public void ResetFilterOperandDropDownItems( )
		{
			this.FilterOperandDropDownItems = FilterOperandDropDownItems.Default;
		}

		#endregion FilterOperandDropDownItems

		internal UltraGridBase GetGrid()
		{
            return null != this.band && null != this.band.Layout ? this.band.Layout.Grid : null;
		}

		/// <summary>
		/// Determines the behavior tooltips for cells of this particular column.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property can be used to disable the display of tooltips for all cells of a particular column.</para>
		/// </remarks>
		[ CategoryKey("LC_Behavior"),
		  LocalizedDescription("LD_UltraGridColumn_P_TipStyleCell") ]
		public TipStyle TipStyleCell
		{
			get
			{
				return this.tipStyleCell;
			}
			set
			{
				if ( value != this.tipStyleCell )
				{
					if ( ! Enum.IsDefined( typeof( TipStyle ), value ) )
						throw new InvalidEnumArgumentException( "TipStyleCell", (int)value, typeof( TipStyle ) );

					this.tipStyleCell = value;
					this.NotifyPropChange( PropertyIds.TipStyleCell, null );
				}
			}
		}

		/// <summary>
		/// Returns whether to serialize.
		/// </summary>
		/// <returns></returns>
		protected internal bool ShouldSerializeTipStyleCell()
		{
			return TipStyle.Default != this.tipStyleCell;
		}

		/// <summary>
		/// Resets TipStyleCell to its default value.
		/// </summary>
		public void ResetTipStyleCell()
		{
			this.TipStyleCell = TipStyle.Default;
		}

		private TipStyle TipStyleCellUnResolved
		{
			get
			{
				TipStyle ret = this.TipStyleCell;
				if ( TipStyle.Default != ret )
					return ret;

				return this.Band.TipStyleCellUnResolved;
			}
		}

		/// <summary>
		/// Uses only an already allocated cell so that resolving the tooltip style never creates a
		/// cell.
		/// </summary>
		internal TipStyle TipStyleCellResolved( UltraGridRow row )
		{
			return this.TipStyleCellResolved( row.GetCellIfAllocated( this ) );
		}

		internal TipStyle TipStyleCellResolved( UltraGridCell cell )
		{
			TipStyle ret = this.TipStyleCellUnResolved;
			if ( TipStyle.Default == ret )
			{
				UltraGridBase grid = this.GetGrid();

				// Show the tooltips in a grid, or when the cell has its own tooltip text.
				if (grid is UltraGrid || (cell != null && cell.ToolTipText != null && cell.ToolTipText.Length > 0))
					ret = TipStyle.Show;
				else
					ret = TipStyle.Hide;
			}

			return ret;
		}

        /// <summary>
        /// Retrieves the resolved font object used by this element
        /// </summary>
        /// <remarks>
		/// <p class="body">This methods returns the Font object that would be used when drawing the text in a cell in this column,
        /// taking into consideration all the appearance settings that could be combined to derive at the font information.</p>
        /// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public Font GetResolvedFont( )
        {
			AppearanceData appData = new AppearanceData();
			
			ResolveAppearanceContext context = new ResolveAppearanceContext( typeof( UltraGridCell ),
				AppearancePropFlags.FontData );
			// For effeciency don't resolve any properties that's derived from the color scheme.
			// 
			context.IsCellOnly = true;

			this.ResolveAppearance( ref appData, ref context );

			//get the standard font
			Control control = this.GetGrid( );
			Font font = control.Font;

			//create the derived font object using the resolved appearance and screen font as the base 
			//If we couldn't get the font then just clone the standard font
			Font derivedFont = appData.CreateFont( font );
			if ( derivedFont != null )
				font = derivedFont;
			else
				font = (Font)font.Clone( );

			return font;
        }

		#region CustomFilterDialogCaption

		/// <summary>
		/// The CustomFilterDialogCaption property specifies the caption that is displayed on the CustomFilterDialog. 
		/// </summary>
		/// <remarks>
		/// <p class="body">If the CustomFilterDialogCaption property is empty, the Custom Filter Dialog's caption will be
		/// the column header caption.
		/// </p>
		/// </remarks>
		/// <seealso cref="UltraGridColumn.Header"/>
		/// <seealso cref="HeaderBase.Caption"/>
        [ CategoryKey("LC_Appearance"),
          LocalizedDescription("LDR_UltraGridColumn_P_CustomFilterDialogCaption"),
		Localizable(true)]
		public string CustomFilterDialogCaption
		{
			get { return this.customFilterDialogCaption; }
			set 
			{
				if ( value != this.customFilterDialogCaption ) 
				{
					this.customFilterDialogCaption = value;
					this.NotifyPropChange(PropertyIds.CustomFilterDialogCaption);
				}
			}
		}

		/// <summary>
		/// Returns true if CustomFilterDialogCaption should be persisted
		/// </summary>
		/// <returns></returns>
		protected internal bool ShouldSerializeCustomFilterDialogCaption()
		{
			return ( null != this.customFilterDialogCaption && this.customFilterDialogCaption.Length > 0 );
		}

		/// <summary>
		/// Resets the CustomFilterDialogCaption property to its default value
		/// </summary>
		public void ResetCustomFilterDialogCaption()
		{
			this.CustomFilterDialogCaption = null;
		}

		internal string CustomFilterDialogCaptionResolved
		{
			get
			{
				if ( null != this.CustomFilterDialogCaption && this.CustomFilterDialogCaption.Length > 0 )
					return this.CustomFilterDialogCaption;

				return this.Header.Caption;
			}
		}

		#endregion CustomFilterDialogCaption

        #region FixedHeaderIndicatorWidth

        internal int FixedHeaderIndicatorWidth
        {
            get
            {
                UltraGridLayout layout = this.Layout;
                // Falls back to 11 when the column has no layout yet.
                return layout != null ? layout.FixedHeaderIndicatorWidth : 11;
            }
        }

        #endregion // FixedHeaderIndicatorWidth		

		#region GetValueListResolved

		/// <summary>
		/// Retrieves the resolved valuelist object used by this column
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public IValueList GetValueListResolved( UltraGridRow row )
		{
			return this.EditorOwnerInfo.GetValueList( row );
		}

		#endregion GetValueListResolved

		#region BumpColumnsVersion

		internal void BumpCalcReferenceParserInstanceVersion( )
		{
			// Columns without a calc reference have no parsed formulas, so no version is bumped.
			if ( null != this.CalcReference )
			{
				if ( null != this.Band )
					this.Band.BumpColumnsVersion( );

				this.CalcReference.BumpParserInstanceVersion( );
			}
		}
		
		#endregion // BumpColumnsVersion

		#region NA 9.1 - Frozen Pane Row Merging

		#region HiddenWhenParentGroupCollapsed

		/// <summary>
		/// Indicates whether the column is visible in a child row when a column in a parent row is collapsed.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// Indicates whether the column is visible in a child row when a column in a parent row is collapsed.
		/// </para>
		/// </remarks>
		[ CategoryKey("LC_Display"),
        LocalizedDescription("LD_UltraGridColumn_P_HiddenWhenParentGroupCollapsed")]
		public bool HiddenWhenParentGroupCollapsed
		{
			get
			{
				return this.hiddenWhenParentGroupCollapsed;
			}
			set
			{
				if (this.hiddenWhenParentGroupCollapsed != value)
				{
					this.hiddenWhenParentGroupCollapsed = value;

					// recalculate fixed headers version.
					UltraGridBand cand = this.Band;

					if (cand != null)
					{
						// This invalidates headers rows/column info calculated.
						cand.BumpFixedHeadersVerifyVersion();
					}

					this.NotifyPropChange( PropertyIds.HiddenWhenParentGroupCollapsed, null );
					
				}
			}
		}

		/// <summary>
		/// Indicates whether the <see cref="HiddenWhenParentGroupCollapsed"/> property should be persisted.
		/// </summary>
		/// <returns></returns>
		protected internal bool ShouldSerializeHiddenWhenParentGroupCollapsed()
		{
			// The default is true, so only false is persisted; Reset restores true.
			return false == this.hiddenWhenParentGroupCollapsed;
		}

		/// <summary>
		/// Resets the <see cref="HiddenWhenParentGroupCollapsed"/> property to its default value.
		/// </summary>
		public void ResetHiddenWhenParentGroupCollapsed()
		{
			this.HiddenWhenParentGroupCollapsed = true;
		}

		#endregion // HiddenWhenParentGroupCollapsed

		#endregion // NA 9.1 - Frozen Pane Row Merging

		#region AutoEditMode

		/// <summary>
		/// Determines whether a particular cell of this column is put into Edit mode automatically as the cell becomes the active cell.
		/// </summary>
		[ CategoryKey("LC_Behavior"),
        LocalizedDescription("LD_UltraGridColumn_P_AutoEditMode")]
		public DefaultableBoolean AutoEditMode
		{
			get { return this.autoEditMode; }
			set 
			{
				if (this.autoEditMode != value)
				{
					if (!System.Enum.IsDefined(typeof(DefaultableBoolean), value)) 
						throw new System.ComponentModel.InvalidEnumArgumentException("AutoEditMode", (int)value, typeof(DefaultableBoolean));

					this.autoEditMode = value;

					this.NotifyPropChange(PropertyIds.AutoEditMode,null);
				}
			}
		}

		/// <summary>
		/// Returns a boolean determining if the property should be serialized.
		/// </summary>
		/// <returns></returns>
		protected internal bool ShouldSerializeAutoEditMode()
		{
			return DefaultableBoolean.Default != this.autoEditMode;
		}

		/// <summary>
		/// Resets the AutoEditMode to its default state.
		/// </summary>
		public void ResetAutoEditMode()
		{
			this.AutoEditMode = DefaultableBoolean.Default;
		}

		internal bool AutoEditModeResolved
		{
			get
			{
				switch (this.AutoEditMode)
				{
					case DefaultableBoolean.Default:
						return this.Band.AutoEditModeResolved;
					case DefaultableBoolean.True:
						return true;
					// Any undefined value is treated as False; the setter rejects undefined
					// values, so this only guards the field.
					default:
					case DefaultableBoolean.False:
						return false;
				}
			}
		}
		#endregion // AutoEditMode

		#region SynchronizeRadioButtons

		internal void SynchronizeRadioButtons( UltraGridRow row )
		{
			// The cell may not be allocated, so get the editor resolved for the column
			if (ColumnStyle.RadioButtonByBand != this.Style && ColumnStyle.RadioButtonByRowsCollection != this.style && !(row.GetEditorResolved(this) is RadioButtonEditor))
				return;

			bool value;
			bool isRadioButton = GetCellRadioButtonState( row, this, out value );

			// The value has been changed to false if the current cell is not checked.
			//
			if ( ! isRadioButton || ! value )
				return;

			bool lastRadioButtonCellFound = false;
			UltraGridCell lastCheckedCell = this.GetLastCheckedRadioButtonCell( row, this );

			if ( null != lastCheckedCell )
			{
				isRadioButton = GetCellRadioButtonState( lastCheckedCell.Row, lastCheckedCell.Column, out value );

				if ( isRadioButton && value )
				{
					lastRadioButtonCellFound = true;

					// The remembered cell may belong to the row being checked; clearing it would
					// undo the check the user just made.
					if (lastCheckedCell.Row != row)
						lastCheckedCell.Value = false;
				}
			}

			// Fallback scan, reached when no remembered checked cell exists, its weak target was
			// collected, or it is no longer checked; every other checked cell in scope is cleared.
			if ( ! lastRadioButtonCellFound )
			{
				IEnumerable columnEnumerable;

				switch ( this.Style )
				{
					case ColumnStyle.RadioButtonByBand:
						columnEnumerable = row.Band.GetRowEnumerator( GridRowType.DataRow );
						break;

					default:
						columnEnumerable = row.ParentCollection;
						break;
				}

				// Enumerates every data row of the band for ByBand style and only the sibling rows
				// otherwise; the row just being checked is skipped so its own value stays true.
				foreach ( UltraGridRow currentRow in columnEnumerable )
				{
					// Don't change the value of the row that is just becoming checked - row
					//
					if ( row != currentRow )
					{
						isRadioButton = GetCellRadioButtonState( currentRow, this, out value );

						// If the current cell is checked then uncheck it
						//
						if ( isRadioButton && value )
						{
							currentRow.SetCellValue(this, false);
						}
					}
				}
			}

			// update the most recent row checked.
			this.lastCheckedRadioButtonCellRef = new System.WeakReference( row.Cells[ this ] );
		}

		/// <summary>
		/// Returns true only when the cell uses a RadioButtonEditor and holds a bool; value then
		/// carries that bool. A null, DBNull or non-bool value gives false with value false.
		/// </summary>
		private static bool GetCellRadioButtonState( UltraGridRow row, UltraGridColumn column, out bool value )
		{
			value = false;

			EmbeddableEditorBase editor = row.GetEditorResolved(column);

			if (!(editor is RadioButtonEditor))
				return false;

			// If the cell is already being edited, use the editor's value. If not, use the regular value.
			UltraGridCell cell = row.GetCellIfAllocated(column);
			object currentValue;
			// While the cell is in edit mode the committed value is stale, so the editor's pending
			// value decides the state.
			if (cell != null && cell.IsInEditMode)
				currentValue = editor.Value;
			else
				currentValue = row.GetCellValue(column);

			if ( !( currentValue is bool ) )
				return false;

			value = (bool)currentValue;
			return true;
		}

		internal UltraGridCell GetLastCheckedRadioButtonCell( )
		{
			if ( null == this.lastCheckedRadioButtonCellRef )
				return null;

			return GridUtils.GetWeakReferenceTarget( this.lastCheckedRadioButtonCellRef ) as UltraGridCell;
		}

		/// <summary>
		/// ByBand style keeps one remembered cell on the column for the whole band; every other
		/// style asks the row's parent collection for its own.
		/// </summary>
		internal UltraGridCell GetLastCheckedRadioButtonCell( UltraGridRow row, UltraGridColumn column )
		{
			switch ( column.Style )
			{
				case ColumnStyle.RadioButtonByBand:
					return this.GetLastCheckedRadioButtonCell( );
			}

            return row.ParentCollection.GetLastCheckedRadioButtonCell();
        }

		#endregion


		#region VerifyCellAppearanceCacheVersion
		
		/// <summary>
		/// Drops both cell appearance caches when the band's cache version has moved since they
		/// were built.
		/// </summary>
		private void VerifyCellAppearanceCacheVersion( )
		{
			UltraGridBand bandCand = this.Band;
			if ( bandCand.CellAppearanceCacheVersion != this.lastVerifiedCellAppearanceCacheVersion )
			{
				this.cellAppearanceCache = null;
				this.selectedCellAppearanceCache = null;
			}
		}

		#endregion // VerifyCellAppearanceCacheVersion

		#region AppearanceCache

		private sealed class AppearanceCache
		{
			internal AppearanceData data;
			internal AppearancePropFlags unresolvedProps;
		}

		#endregion // AppearanceCache

		#region TraverseRowsCallback

		/// <summary>
		/// Walks rows and rows collections to find the widest cell and summary text for this
		/// column, stopping early on row, collection or width limits; width holds the result.
		/// </summary>
		internal class TraverseRowsCallback : IRowCallback, IRowsCollectionCallback
		{
			private UltraGridBand band;
			private UltraGridColumn column;
			private int nRows;
			private int calculatedRowCount;
			internal int width;
			private int maxWidth;
			private Graphics gr;
			private StringFormat stringFormat;
			private int maxRowsCollections;
			private int traversedRowsCollections;
			private RowsCollection lastRowsCollection;
			private AutoResizeColumnWidthOptions autoResizeColumnOptions;

			internal TraverseRowsCallback( UltraGridColumn column, Graphics gr, StringFormat stringFormat, int nRows, int maxWidth, int maxRowsCollections, AutoResizeColumnWidthOptions autoResizeColumnOptions )
			{
				this.nRows = nRows;
				this.calculatedRowCount = 0;
				this.band = column.Band;
				this.column = column;
				this.width = 0;
				this.maxWidth = maxWidth;
				this.gr = gr;
				this.stringFormat = stringFormat;
				this.maxRowsCollections = maxRowsCollections;
				this.autoResizeColumnOptions = autoResizeColumnOptions;
			}

			bool IRowsCollectionCallback.ProcessRowsCollection( RowsCollection rows )
			{
				// A rows collection counts as new only if it is not a trivial descendant of the
				// previous one, so nested group-by levels over the same data count once toward
				// maxRowsCollections.
				if ( null == this.lastRowsCollection || ! rows.IsTrivialDescendantOf( this.lastRowsCollection ) )
					this.traversedRowsCollections++;

				this.lastRowsCollection = rows;

				if ( 0 != ( this.autoResizeColumnOptions & AutoResizeColumnWidthOptions.IncludeSummaryRows ) )
					this.width = Math.Max( this.width, this.column.CalculateMaxSummaryTextWidth( this.maxWidth, rows ) );

				// A maxRowsCollections of 0 means no limit; otherwise traversal stops once the
				// count exceeds it, e.g. with a limit of 2 the third distinct collection returns
				// false.
				if ( 0 != this.maxRowsCollections && this.traversedRowsCollections > this.maxRowsCollections )
					return false;

				return true;
			}

			bool IRowCallback.ProcessRow( UltraGridRow row )
			{
				// Group-by rows have no cell for this column, so they are skipped without counting
				// toward nRows.
				if ( row is UltraGridGroupByRow )
					return true;

				this.calculatedRowCount++;

				if ( 0 != ( this.autoResizeColumnOptions & AutoResizeColumnWidthOptions.IncludeCells ) )
					this.width = Math.Max( this.width, this.column.CalculateCellTextWidth( row, this.gr, this.stringFormat, this.maxWidth ) );

				// A maxWidth of 0 or less means no cap; once the measured width passes a positive
				// cap it is clamped to the cap and traversal stops, since no wider row can change
				// the result.
				if ( this.maxWidth > 0 && this.width > this.maxWidth )
				{
					this.width = this.maxWidth;
					return false;
				}

				// An nRows of 0 means measure every row; otherwise stop after nRows data rows,
				// e.g. nRows 100 ends on the 100th data row.
				if ( 0 != this.nRows && this.calculatedRowCount >= this.nRows )
					return false;

				return true;
			}
		}

		#endregion // TraverseRowsCallback

        #region Class UltraGridColumnTypeConverter

		/// <summary>
		/// UltraGridColumn TypeConverter
		/// </summary>
		/// <remarks>
		/// <p class="body">Provides the ability to convert an object of one type into another representation. For example, 
		/// you can convert UltraGridColumn object into a string.</p>
		/// <p class="body">This TypeConverter inherits from the abstract base class ExpandableObjectConverter .</p>
		/// </remarks>
        public sealed partial class UltraGridColumnTypeConverter : System.ComponentModel.ExpandableObjectConverter
		{
			/// <summary>
			/// Converts the given value object to the specified destination type using the specified context and arguments.
			/// </summary>
			/// <remarks>
			/// <p class="body">The CanConvertTo method determines if this converter can convert an object to the specified type.</p>
			/// </remarks>
			/// <param name="context">An ITypeDescriptorContext that provides a format context</param>
			/// <param name="destinationType">The Type to which to convert the value.</param>
			/// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
			public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
			{
                // InstanceDescriptor support lets the designer serialize columns as constructor
                // calls in generated code.
                if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
                    return true;

				// Always call the base to see if it can perform the conversion.
				//
				return base.CanConvertTo( context, destinationType );
			} 

		}
		#endregion // UltraGridColumnTypeConverter
	}
}
