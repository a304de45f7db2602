using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// A standard text editor and drop-down list control.
	/// </summary>
	[ToolboxBitmap(typeof(UltraTextEditor), "ToolboxBitmaps.CLR2.UltraComboEditor.png")]
	[ComponentName("UltraComboEditor")]
	[LicenseProvider(typeof(UltraLicenseProvider))]
	[DesignerAttribute("Infragistics.Win.UltraWinEditors.UltraComboEditorDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	[DefaultProperty("Text")]
	[DefaultEvent("ValueChanged")]
	[LocalizedDescription("LD_UltraComboEditor")]
	[DefaultBindingProperty("Value")]
    [LookupBindingProperties("DataSource", "DisplayMember", "ValueMember", "Value")]
	public class UltraComboEditor : TextEditorControlBase, IProvidesEmbeddableEditor, IUltraLicensedComponent
	{
		#region Defaults...

		private const UIElementBorderStyle defaultBorderStyle = UIElementBorderStyle.Default;
		private const int defaultMaxLength = 32767;
		private const ButtonAlignment defaultDropDownButtonAlignment = ButtonAlignment.Right;
		private const DropDownListAlignment defaultDropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
		private const ButtonDisplayStyle defaultDropDownButtonDisplayStyle = ButtonDisplayStyle.Always;
		private const ValueListSortStyle defaultSortStyle = ValueListSortStyle.None;
		private const DropDownStyle defaultDropDownStyle = Infragistics.Win.DropDownStyle.DropDown;
		private const UIElementButtonStyle defaultButtonStyle = UIElementButtonStyle.Default;
		private const EmbeddableElementDisplayStyle defaultDisplayStyle = EmbeddableElementDisplayStyle.Default;
		private const bool  defaultAlwaysInEditMode = false;
		private const bool defaultNullable = false;
		#endregion Defaults

        #region Private variables

		internal int cachedSelectedIndex;
		private bool suppressSelectionChanged;
		private bool hasNeverEnteredEditModeBefore;

		private bool limitToList;

		private bool syncWithCurrencyManager;

		private AutoCompleteMode autoCompleteMode;
		private CheckedListSettings checkedListSettings;

		private bool shouldDisposeValueList;
		private System.Windows.Forms.CurrencyManager currencyManager;

		private bool isSynchingWithCurrencyManager;
		private AutoSuggestFilterMode autoCompleteFilterMode;

        private Infragistics.Shared.UltraLicense license;

		private AppearanceHolder buttonAppearance;
		private ButtonAlignment dropdownButtonAlignment;
		private ButtonDisplayStyle dropdownButtonDisplayStyle;
		private DropDownStyle dropdownStyle;
		private bool hasMRUList;
		private int maxMRUItems;
		private object[] mruList;
		private ValueList valueList;
		private UIElementButtonStyle buttonStyle;
		private object lastValidValue;

		private EventHandler beforeDropDownResizeHandler;
		private EventHandler afterDropDownResizeHandler;

		private static readonly object EVENT_SELECTIONCHANGECOMMITTED = new object();
		private static readonly object EVENT_SELECTIONCHANGED = new object();
		private static readonly object EVENT_BEFOREDROPDOWN = new object();
		private static readonly object EVENT_AFTERDROPDOWN = new object();
		private static readonly object EVENT_AFTERCLOSEUP = new object();
		private static readonly object EVENT_INITIALIZEDATAITEM = new object();
		private static readonly object EVENT_ITEMNOTINLIST = new object();

		#endregion // Private variables

		#region Constructors
		
		/// <summary>
        /// <para class="body">Constructor.</para>
        /// <para class="body">
		/// NOTE: It is always better to use the parameterless constructor and set up other properties
		/// in the designer at design time than to programmatically do that at run time.
        /// </para>
		/// </summary>
		public UltraComboEditor( ) : base()
		{            
			// Set the cached selected index to -1 as we don't know it yet.
			//
			this.cachedSelectedIndex = -1;
			
			this.hasNeverEnteredEditModeBefore = true;

			// by default, we will show the button always
			//
			this.dropdownButtonDisplayStyle = ButtonDisplayStyle.Always;

			// Validation failing for a missing file is ignored and the license stays null.
			try
			{
				this.license = LicenseManager.Validate( typeof( UltraComboEditor ), this ) as UltraLicense;
			}
			catch (System.IO.FileNotFoundException)
			{
			}	
		
			this.SetStyle( ControlStyles.Selectable, true );

			// Set through the properties so the value list is created with the defaults.
			this.DropDownListWidth = this.DefaultDropDownListWidth;

			this.MaxDropDownItems = this.DefaultMaxDropDownItems;

			this.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;

			this.maxMRUItems = this.DefaultMaxMRUItems;

			this.hasMRUList = this.DefaultHasMRUList;

			this.dropdownStyle = this.DefaultDropDownStyle;

			this.mainElement = new UltraComboEditorUIElement( this );
			
			// Hook up the editor events.
			//
			this.EditorWithCombo.SelectionChangeCommitted				+= this.SelectionChangeCommittedEventHandler;
			this.EditorWithCombo.SelectionChanged						+= this.SelectionChangedEventHandler;
			this.EditorWithCombo.BeforeDropDown							+= this.BeforeDropDownEventHandler;
			this.EditorWithCombo.AfterCloseUp							+= this.AfterCloseUpEventHandler;
			this.EditorWithCombo.AfterDropDown							+= this.AfterDropDownEventHandler;
		}
		#endregion Constructors

		#region Private/Internal Properties

		#region Forwarded Editors

		/// <summary>
		/// Obtains the editor used for text editing.
		/// </summary>
		protected internal EditorWithCombo EditorWithCombo
		{
			get
			{
				return this.ControlEditor as EditorWithCombo;
			}
		}

		/// <summary>
		/// Obtains the editor owned by the control used for text editing that is used to temporarily enter edit mode.
		/// </summary>
		protected internal EditorWithCombo EditorWithComboCopy
		{
			get
			{
				return this.ProvidedEditor as EditorWithCombo;
			}
		}


		#region IProvidesEmbeddableEditor Members

		EmbeddableEditorBase IProvidesEmbeddableEditor.Editor
		{
			get
			{
				return this.ProvidedEditor;
			}
		}

		#endregion
		#endregion Forwarded Editors

		#endregion Private/Internal Properties	
	
		#region Overridden Properties

		#region ControlUIElement

		/// <summary>
		/// Returns the element that represents the entire control.
		/// </summary>
		protected override ControlUIElementBase ControlUIElement { get { return (UltraComboEditorUIElement)this.mainElement; } }			
		#endregion ControlUIElement

		
		#endregion Overridden Properties

        /// <summary>
        /// Occurs when the drop down is about to be resized.
        /// </summary>
        /// <seealso cref="AfterDropDownResize"/>
        public event EventHandler BeforeDropDownResizeStart;

        private EventHandler BeforeDropDownResizeHandler
        {
            get
            {
                if (this.beforeDropDownResizeHandler == null)
                {
                    this.beforeDropDownResizeHandler = new EventHandler( this.OnBeforeDropDownResizeBegin );
                }

                return this.beforeDropDownResizeHandler;
            }
        }

        private void OnBeforeDropDownResizeBegin( object sender, EventArgs e )
        {
            this.OnBeforeDropDownResizeStart( EventArgs.Empty );
        }

        /// <summary>
        /// Called before the drop down is resized.
        /// </summary>
        /// <param name="e">Event arguments</param>
        /// <seealso cref="BeforeDropDownResizeStart"/>
        /// <seealso cref="AfterDropDownResize"/>
        protected virtual void OnBeforeDropDownResizeStart( EventArgs e )
        {
            if ( this.BeforeDropDownResizeStart != null )
            {
                this.BeforeDropDownResizeStart( this, e );
            }
        }

        /// <summary>
        /// Occurs after the drop down is resized.
        /// </summary>
        /// <seealso cref="BeforeDropDownResizeStart"/>
        public event EventHandler AfterDropDownResize;

        private EventHandler AfterDropDownResizeHandler
        {
            get
            {
                if (this.afterDropDownResizeHandler == null)
                {
                    this.afterDropDownResizeHandler = new EventHandler( this.OnAfterDropDownResizeComplete );
                }

                return this.afterDropDownResizeHandler;
            }
        }

        private void OnAfterDropDownResizeComplete( object sender, EventArgs e )
        {
            this.OnAfterDropDownResize(EventArgs.Empty);
        }

        /// <summary>
        /// Called after the drop down is resized.
        /// </summary>
        /// <param name="e">Event arguments</param>
        /// <seealso cref="BeforeDropDownResizeStart"/>
        /// <seealso cref="AfterDropDownResize"/>
        protected virtual void OnAfterDropDownResize(EventArgs e)
        {
            if ( this.AfterDropDownResize != null )
            {
                this.AfterDropDownResize(this, e);
            }

        }

		#region CreateUltraTextEditor

		/// <summary>
		/// Creates the editor used inside of the control.
		/// </summary>
		/// <returns>Returns a EditorWithText object.</returns>
		protected override EditorWithText CreateEditorWithText()
		{
			return new EditorWithCombo();
		}

		/// <summary>
		/// Creates the editor used inside of the control for the specified owner.
		/// </summary>
		/// <returns>Returns a EditorWithText object.</returns>
		protected override EditorWithText CreateEditorWithText(EmbeddableEditorOwnerBase owner)
		{
			return new EditorWithCombo(owner);
		}


		#endregion CreateUltraTextEditor

		#region CreateOwners

		/// <summary>
		/// Creates the control owner and assigns it to the <see cref="EmbeddableEditorBase.Owner"/> property.
		/// </summary>
		/// <returns>An EditorOwner</returns>
		protected override EmbeddableEditorOwnerBase CreateOwner()
		{
			return new EditorWithComboOwner( this );
		}

		#endregion CreateOwners

		#region Editor Events

		#region SelectionChangeCommitted

		/// <summary>
		/// Occurs when the drop down is open and the user has used the keyboard or mouse to change the selection.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_E_SelectionChangeCommitted")]
		public event System.EventHandler SelectionChangeCommitted
		{
			add { this.Events.AddHandler(EVENT_SELECTIONCHANGECOMMITTED, value); }
			remove { this.Events.RemoveHandler(EVENT_SELECTIONCHANGECOMMITTED, value); }
		}
		
		#endregion SelectionChangeCommitted
		
		#region SelectionChanged

		/// <summary>
		/// Occurs when the selected value changes.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_E_SelectionChanged")]
		public event System.EventHandler SelectionChanged
		{
			add { this.Events.AddHandler(EVENT_SELECTIONCHANGED, value); }
			remove { this.Events.RemoveHandler(EVENT_SELECTIONCHANGED, value); }
		}
		
		#endregion // SelectionChanged
		
		#region BeforeDropDown

		/// <summary>
		/// Occurs when the list portion is dropped down.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_E_BeforeDropDown")]
		public event System.ComponentModel.CancelEventHandler BeforeDropDown
		{
			add { this.Events.AddHandler(EVENT_BEFOREDROPDOWN, value); }
			remove { this.Events.RemoveHandler(EVENT_BEFOREDROPDOWN, value); }
		}
		#endregion BeforeDropDown

		#region AfterDropDown

		/// <summary>
		/// Occurs when the drop down list portion is opened after having been closed.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_E_AfterDropDown")]
		public event System.EventHandler AfterDropDown
		{
			add { this.Events.AddHandler(EVENT_AFTERDROPDOWN, value); }
			remove { this.Events.RemoveHandler(EVENT_AFTERDROPDOWN, value); }
		}

		#endregion AfterDropDown

		#region AfterCloseUp

		/// <summary>
		/// Occurs when the drop down list portion is closed.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_E_AfterCloseUp")]
		public event System.EventHandler AfterCloseUp
		{
			add { this.Events.AddHandler(EVENT_AFTERCLOSEUP, value); }
			remove { this.Events.RemoveHandler(EVENT_AFTERCLOSEUP, value); }
		}
		#endregion  AfterCloseUp

        #region InitializeDataItem

        /// <summary>
        /// Occurs when an item is added to the value list.
        /// </summary>
        [LocalizedDescription( "LD_UltraComboEditor_E_InitializeDataItem" )]
        public event InitializeDataItemHandler InitializeDataItem
        {
            add { this.Events.AddHandler( EVENT_INITIALIZEDATAITEM, value ); }
            remove { this.Events.RemoveHandler( EVENT_INITIALIZEDATAITEM, value ); }
        }

        #endregion InitializeDataItem

        #endregion Editor Events

		#region Add/Remove Notifications

		#region OnEditorAccessibleEventOccurred

		/// <summary>
        /// Invoked when editor accessible event occurred.
		/// </summary>
		/// <param name="eventId">An AccessibleEvents value.</param>
		protected internal override void OnEditorAccessibleEventOccurred(AccessibleEvents eventId)
		{
			// Only raise events when the control is created
			if (!this.IsHandleCreated)
			{
				return;
			}

			if (eventId != AccessibleEvents.Selection)
			{
				base.OnEditorAccessibleEventOccurred(eventId);
			}
			else
			{
				this.AccessibilityNotifyClients(eventId, 1);
			}
		}

		#endregion OnEditorAccessibleEventOccurred

		#region ItemNotInList
		/// <summary>
		/// Occurs when the item entered is not in the list and <see cref="LimitToList"/> property is set to true.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_E_ItemNotInList")]
		public event ItemNotInListEventHandler ItemNotInList
		{
			add
			{
				this.Events.AddHandler(EVENT_ITEMNOTINLIST, value);
			}
			remove
			{
				this.Events.RemoveHandler(EVENT_ITEMNOTINLIST, value);
			}
		}
		#endregion //ItemNotInList
		#endregion Add/Remove Notifications

        #region Public properties

		#region Behavior

		#region DropDownResizeHandleStyle

		/// <summary>
		/// Specifies if and where the drop-down resize handle is displayed
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(DropDownResizeHandleStyle.Default)]
		public virtual DropDownResizeHandleStyle DropDownResizeHandleStyle
		{
			get
			{
				return null != this.valueList ? this.ValueList.DropDownResizeHandleStyle : DropDownResizeHandleStyle.Default;
			}

			set
			{
				if ( !Enum.IsDefined( typeof( DropDownResizeHandleStyle ), value ) )
				{
					throw new InvalidEnumArgumentException( "DropDownResizeHandleStyle", (int)value, typeof( DropDownResizeHandleStyle ) );
				}
				
				if ( this.ValueList.DropDownResizeHandleStyle != value )
				{
					this.ValueList.DropDownResizeHandleStyle = value;
					this.SafeDirtyChildElements( );
                    this.NotifyPropChange( PropertyID.DropDownResizeHandleStyle );
				}
			}
		}

		#endregion DropDownResizeHandleStyle

		#region KeyboardSearchInterval

		/// <summary>
		/// Specifies how much time is allowed between the time you stop typing and when the control restarts the search. 
		/// </summary>
		[DefaultValue(1000)]
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraComboEditor_P_KeyboardSearchInterval")]
		public int KeyboardSearchInterval
		{
			get
			{
				return ( this.InternalEditor as EditorWithCombo ).KeyboardSearchInterval;
			}
				
			set
			{
				if( value <= 0 )
				{
					throw new ArgumentOutOfRangeException( "value", Resources.GetString("LE_ArgumentOutOfRangeException_KeyboardSearchInterval"));
				}

				if ( this.HasExternalEditor )
				{
					EditorWithCombo editor = this.ExternalEditor as EditorWithCombo;
					if ( null != editor && editor.KeyboardSearchInterval != value )
						editor.KeyboardSearchInterval = value;
				}

				EditorWithCombo internalEditor = this.InternalEditor as EditorWithCombo;
				if ( null != internalEditor && internalEditor.KeyboardSearchInterval != value )
				{
					internalEditor.KeyboardSearchInterval = value;
					this.NotifyPropChange( PropertyID.KeyboardSearchInterval );
				}
			}
		}

		#endregion // KeyboardSearchInterval

		#region Data binding

		/// <summary>
		/// Reloads the items from the bound data source.
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown if the control is not bound to a data source.</exception>
		public void DataBind()
		{
			this.VerifySupportsDataBinding( );

			// Only a bound control can refresh; an unbound one throws.
			if ( !this.ShouldSerializeDataSource( ) )
				throw new InvalidOperationException( Shared.SR.GetString( "LE_UltraComboEditor_M_DataBind_NotBound" ) );

			this.BindableValueList.RefreshDataItems( );

			if ( null != this.UIElement )
			{
				this.UIElement.DirtyChildElements( true );
				this.UIElement.VerifyChildElements( true );
			}
		}

		/// <summary>
		/// Returns or sets the data source the items of the list are populated from.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_DataSource")]
		[LocalizedCategory("LC_Data")]
		[RefreshProperties(RefreshProperties.All)]
		[AttributeProvider(typeof(IListSource))]
		public object DataSource
		{
			get
			{
				if ( null != this.BindableValueList )
					return this.BindableValueList.DataSource;

				return null;
			}
			set
			{
				// Assigning null with no list yet returns early so the getter does not create an
				// empty list just to store null.
				if ( null == this.valueList && null == value )
					return;

				if ( this.DataSource == value )
					return;

				this.VerifySupportsDataBinding( );

				// Any Disposed hook on the old source is removed before replacing it so the old
				// source cannot later unhook the new manager.
				IComponent disposableDataSource = this.BindableValueList.DataSource as IComponent;
				if ( null != disposableDataSource )
					disposableDataSource.Disposed -= new EventHandler( this.disposableDataSource_Disposed );

				// Position handlers move from the old manager to the new one around the source
				// change.
				this.HookDataSourceEvents( false );
				this.currencyManager = null;

				this.BindableValueList.DataSource = value;

				disposableDataSource = this.BindableValueList.DataSource as IComponent;
				if ( null != disposableDataSource )
					disposableDataSource.Disposed += new EventHandler( this.disposableDataSource_Disposed );

				this.HookDataSourceEvents( true );

				this.NotifyPropChange( PropertyID.DataSource );
			}
		}

		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeDataSource()
		{
			if ( null != this.valueList )
				return null != this.DataSource;

			return false;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDataSource()
		{
			if ( null != this.valueList )
				this.DataSource = null;
		}

		/// <summary>
		/// Returns or sets the member of the data source the items of the list are populated from.
		/// </summary>
		[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[RefreshProperties(RefreshProperties.All)]
		[LocalizedDescription("LD_UltraComboEditor_P_DataMember")]
		[LocalizedCategory("LC_Data")]
		public string DataMember
		{
			get
			{
				if ( null != this.BindableValueList )
					return this.BindableValueList.DataMember;

				return null;
			}
			set
			{
				if ( null == this.valueList && null == value )
					return;

				if ( this.DataMember == value )
					return;

				this.VerifySupportsDataBinding( );

				this.BindableValueList.DataMember = value;

				this.NotifyPropChange( PropertyID.DataMember );
			}
		}

		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerializeDataMember()
		{
			if ( null != this.valueList && null != this.DataMember )
				return this.DataMember.Length != 0;

			return false;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDataMember()
		{
			if ( null != this.valueList )
				this.DataMember = null;
		}

		/// <summary>
		/// Returns or sets the field of the data source that provides the display text of the items.
		/// </summary>
		[DefaultValue(null)]
		[LocalizedCategory("LC_Data")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[LocalizedDescription("LD_UltraComboEditor_P_DisplayMember")]
		public string DisplayMember
		{
			get
			{
				if ( null != this.BindableValueList )
					return this.BindableValueList.DisplayMember;

				return null;
			}
			set
			{
				if ( null == this.valueList && null == value )
					return;

				// Member paths are normalised with StripMember before comparison so equivalent
				// spellings count as no change.
				string member = null != value ? DataBindingUtils.StripMember( value ) : null;

				if ( this.DisplayMember == member )
					return;

				this.VerifySupportsDataBinding( );

				this.BindableValueList.DisplayMember = member;

				this.NotifyPropChange( PropertyID.DisplayMember );
			}
		}

		/// <summary>
		/// Sets the data source and the data member in one call.
		/// </summary>
		/// <param name="dataSource">The data source.</param>
		/// <param name="dataMember">The data member.</param>
		public void SetDataBinding( object dataSource, string dataMember )
		{
			this.VerifySupportsDataBinding( );

			this.DataSource = dataSource;
			this.DataMember = dataMember;
		}

		/// <summary>
		/// Returns or sets the field of the data source that provides the data value of the items.
		/// </summary>
		[DefaultValue(null)]
		[LocalizedCategory("LC_Data")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[LocalizedDescription("LD_UltraComboEditor_P_ValueMember")]
		public string ValueMember
		{
			get
			{
				if ( null != this.BindableValueList )
					return this.BindableValueList.ValueMember;

				return null;
			}
			set
			{
				if ( null == this.valueList && null == value )
					return;

				string member = null != value ? DataBindingUtils.StripMember( value ) : null;

				if ( this.ValueMember == member )
					return;

				this.VerifySupportsDataBinding( );

				this.BindableValueList.ValueMember = member;

				this.NotifyPropChange( PropertyID.ValueMember );
			}
		}

		private BindableValueList BindableValueList
		{
			get
			{
				return this.ValueList as BindableValueList;
			}
		}

		private void OnBindableValueListInitializeDataItem( object sender, InitializeDataItemEventArgs e )
		{
			this.FireInitializeDataItem( e );
		}

		private void VerifySupportsDataBinding()
		{
			if ( !( this.ValueList is BindableValueList ) )
				throw new NotSupportedException( Shared.SR.GetString( "LE_BindingNotSupported" ) );
		}

		#endregion Data binding

		#region LimitToList
		/// <summary>
		/// Indicates whether entering value other than those specified in the value list is supported.
		/// </summary>
		[DefaultValue(false)]
		[LocalizedDescription("LD_UltraComboEditor_P_LimitToList")]
		[LocalizedCategory("LC_Behavior")]
		public bool LimitToList
		{
			get
			{
				return this.limitToList;
			}
			set
			{
				if ( value != this.limitToList )
				{
					this.limitToList = value;
                    this.NotifyPropChange( PropertyID.LimitToList );
				}
			}
		}
		#endregion LimitToList

		#region DropDown-related

		#region MaxDropDownItems
		/// <summary>
		/// Determines the initial size of the drop-down list.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_MaxDropDownItems")]
		[LocalizedCategory("LC_Appearance")]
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
					// Accepted range is 1 to 100; the check runs only when the value differs, so
					// re-setting a stored value never throws.
					if (value < 1 || value > 100)
					{
						throw new ArgumentOutOfRangeException(Shared.SR.GetString("LE_V2_Exception_14"), value, Shared.SR.GetString("LE_V2_Exception_15") );
					}
			
					this.ValueList.MaxDropDownItems = value;
					this.NotifyPropChange( PropertyID.MaxDropDownItems );
				}
			}
		}


		#endregion MaxDropDownItems

		#region DropDownButtonDisplayStyle

		/// <summary>
		/// Controls when the drop down button is displayed.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_ButtonDisplayStyle")]
		[LocalizedCategory("LC_Appearance")]
		public ButtonDisplayStyle DropDownButtonDisplayStyle
		{
			get
			{	
				return this.dropdownButtonDisplayStyle;
			}

			set
			{
				if (!Enum.IsDefined(typeof(ButtonDisplayStyle), value))
				{
					throw new InvalidEnumArgumentException("DropDownButtonDisplayStyle", (int)value, typeof(ButtonDisplayStyle));
				}

				// EditorWithCombo may have already set this to something else. Need to update the
				// underlying editor with combo.
				//
				if ( value != this.EditorWithCombo.ButtonDisplayStyle )
				{
					this.EditorWithCombo.ButtonDisplayStyle = value;

					if ( this.HasExternalEditor )
						this.EditorWithComboCopy.ButtonDisplayStyle = value;
				}

				if (this.dropdownButtonDisplayStyle != value)
				{
					this.dropdownButtonDisplayStyle = value;
				
					this.SafeDirtyChildElements();
                    this.NotifyPropChange(PropertyID.DropDownButtonDisplayStyle);
				}
			}		
		}

		#endregion DropDownButtonDisplayStyle

		#region ButtonStyle

		/// <summary>
		/// Determines the type of button.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_ButtonStyle")]
		[LocalizedCategory("LC_Appearance")]
		public UIElementButtonStyle ButtonStyle
		{
			get
			{
				return this.buttonStyle;
			}

			set
			{
				if (this.buttonStyle != value)			
				{
					if (!Enum.IsDefined(typeof(UIElementButtonStyle), value))
					{
						throw new InvalidEnumArgumentException("ButtonStyle", (int)value, typeof(UIElementButtonStyle));
					}

					this.buttonStyle = value;
				
					this.SafeDirtyChildElements();
                    this.NotifyPropChange(PropertyID.ButtonStyle);
				}
			}		
		}

		#endregion ButtonStyle

		#region DropDownButtonAlignment

		/// <summary>
		/// Determines the button alignment.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_ButtonAlignment")]
		[LocalizedCategory("LC_Appearance")]
		public ButtonAlignment DropDownButtonAlignment
		{
			get
			{
				return this.dropdownButtonAlignment;
			}

			set
			{
				if (!Enum.IsDefined(typeof(ButtonAlignment), value))
				{
					throw new InvalidEnumArgumentException("DropDownButtonAlignment", (int)value, typeof(ButtonAlignment));
				}

				// Editors share the same object, so whenever you change the alignment
				// of one, you need to change the other for rendering.
				//
				if ( value != this.EditorWithCombo.ButtonAlignment )
				{
					this.EditorWithCombo.ButtonAlignment = value;

					if ( this.HasExternalEditor )
						this.EditorWithComboCopy.ButtonAlignment = value;
				}

				if (this.dropdownButtonAlignment != value)
				{
					this.dropdownButtonAlignment = value;
				
					this.SafeDirtyChildElements();
                    this.NotifyPropChange(PropertyID.DropDownButtonAlignment);
				}
			}		
		}
		#endregion DropDownButtonAlignment

		#region DropDownListAlignment
		/// <summary>
		/// Determines the alignment of the drop-down list.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_DropDownListAlignment")]
		[LocalizedCategory("LC_Appearance")]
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
					if (!Enum.IsDefined(typeof(DropDownListAlignment), value))
					{
						throw new InvalidEnumArgumentException( "DropDownListAlignment", (int)value, typeof(DropDownListAlignment));
					}

					this.ValueList.DropDownListAlignment = value;
				
					// An open drop-down is closed so it reopens with the new layout.
					if ( this.EditorWithCombo.IsDroppedDown )
					{
						this.EditorWithCombo.CloseUp();
					}

					this.NotifyPropChange( PropertyID.DropDownListAlignment );
				}
			}		
		}

		#endregion DropDownListAlignment

		#region DropDownListWidth
		/// <summary>
		/// Determines the width of the drop-down list.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_DropDownListWidth")]
		[LocalizedCategory("LC_Behavior")]
		public int DropDownListWidth
		{
			get
			{
				return this.ValueList.DropDownListWidth;
			}

			set
			{
				if (this.ValueList.DropDownListWidth != value)
				{
					// -1 is the lowest width allowed; values below throw.
					if (value < -1)
					{
						throw new System.ArgumentException(Shared.SR.GetString("LE_V2_Exception_2"));
					}
			
					this.ValueList.DropDownListWidth = value;
			
					if ( this.EditorWithCombo.IsDroppedDown )
					{
						this.EditorWithCombo.CloseUp();
					}


					this.NotifyPropChange( PropertyID.DropDownListWidth );
				}
			}
		}

		#endregion DropDownListWidth

		#region DroppedDown
		/// <summary>
		/// Determines whether the drop-down list is visible
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool DroppedDown
		{
			get
			{
				return this.EditorWithCombo.IsDroppedDown;
			}

			set
			{
				if (this.DroppedDown != value)
				{
					if (value)
					{
						this.DropDown();
					}
					else
					{
						this.CloseUp();
					}
					this.NotifyPropChange( PropertyID.DroppedDown );
				}
			}
		}
		#endregion DroppedDown
				
		#region SortStyle
		/// <summary>
		/// Determines how the items of the list are sorted.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_SortStyle")]
		[LocalizedCategory("LC_Behavior")]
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
					if (!Enum.IsDefined(typeof(ValueListSortStyle), value) )
					{
						throw new InvalidEnumArgumentException("SortStyle", (int)value, typeof(ValueListSortStyle));
					}

					// The list is closed before resorting, and the cached index is re-read
					// afterwards because sorting moves items.
					if (this.EditorWithCombo.IsDroppedDown)
					{
						this.EditorWithCombo.CloseUp();
					}
					
					this.ValueList.SortStyle = value;
		
					// cache the value
					//
					this.cachedSelectedIndex = this.ValueList.SelectedIndex;
									
					this.NotifyPropChange( PropertyID.SortStyle );
				}
			}
		}

		#endregion // SortStyle

		#region DropDownStyle
		/// <summary>
		/// Determines whether the text can be changed by the user, or whether only the items in the list are selectable.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_DropDownStyle")]
		[LocalizedCategory("LC_Behavior")]
		public virtual DropDownStyle DropDownStyle
		{
			get
			{
				return this.dropdownStyle;
			}

			set
			{
				if (this.dropdownStyle != value)
				{
					if (!Enum.IsDefined(typeof(DropDownStyle), value))
					{
						throw new InvalidEnumArgumentException("DropDownStyle", (int)value, typeof(DropDownStyle));
					}

					this.dropdownStyle = value;
			
					// Changing style during an edit exits edit mode so the editor is rebuilt for
					// the new style.
					if ( this.Editor.IsInEditMode )
						this.Editor.ExitEditMode( true, true );

					this.SafeDirtyChildElements();
					this.NotifyPropChange( PropertyID.DropDownStyle );
				}
			}
		}

		#endregion DropDownStyle

		#region HasMRUList
		/// <summary>
		/// Determines whether the MRU List is visible or not.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_HasMRUList")]
		[LocalizedCategory("LC_Behavior")]
		public virtual bool HasMRUList
		{
			get
			{
				return this.hasMRUList;
			}

			set
			{
				// Editor and field are synchronised independently; the change notification depends
				// only on the field.
				if (value != this.EditorWithCombo.HasMRUList)
				{
					this.EditorWithCombo.HasMRUList = value;

					if ( this.HasExternalEditor )
						this.EditorWithComboCopy.HasMRUList = value;

				}

				if (this.hasMRUList != value)
				{
					this.hasMRUList = value;
					this.NotifyPropChange( PropertyID.HasMRUList );
				}
			}		
		}

		#endregion HasMRUList

		#region MRUList

		/// <summary>
		/// MRU collection
		/// </summary>
		[Editor(typeof(MRUListUIEditor),typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[TypeConverter(typeof(Infragistics.Win.UltraWinEditors.MRUListTypeConverter))]
		[LocalizedDescription("LD_UltraComboEditor_P_MRUList")]
		[LocalizedCategory("LC_Data")]
		public virtual object[] MRUList
		{
			get
			{
				return this.mruList;
			}

			set
			{
				if (this.mruList != value)
				{
					this.mruList = value;
					this.NotifyPropChange( PropertyID.MRUList );
				}
			}
		}

		#endregion MRUList

		#region MaxMRUItems

		/// <summary>
		/// A property that determines the limit of the generated MRU list
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_MaxMRUItems")]
		[LocalizedCategory("LC_Behavior")]
		public virtual int MaxMRUItems
		{
			get
			{
				return this.maxMRUItems;
			}

			set
			{
				if (value != this.EditorWithCombo.MaxMRUItems)
				{
					this.EditorWithCombo.MaxMRUItems = value;

					if ( this.HasExternalEditor )
						this.EditorWithComboCopy.MaxMRUItems = value;
				}

				if (this.maxMRUItems != value)
				{
					this.maxMRUItems = value;
					this.NotifyPropChange( PropertyID.MaxMRUItems );
				}
			}		
		}

		#endregion MaxMRUItems

		#endregion DropDown-related

		#region UIElement
		/// <summary>
		/// Returns the primary element used to draw the UltraComboEditor.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraComboEditorUIElement UIElement
		{
			get	{ return this.mainElement as UltraComboEditorUIElement; }
		}
		#endregion UIElement

		#region ValueList

		/// <summary>
		/// Returns/sets a object that contains and formats the items to be displayed by the control.
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown if attempting to set value to a different object after the valuelist has been bound.
		/// The way in which items are populated in a bound combo editor is via the source of the data.</exception>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ValueList ValueList
		{
			get
			{
				// Use a new bindable value list if there is none or the current one has been disposed.
				// 
				if ( null == this.valueList || ( this.valueList.Disposed && !this.IsDisposed && !this.Disposing ) )
				{
					BindableValueList bindableValueList = new BindableValueList( );
					bindableValueList.BindingContextControl = this;
                    bindableValueList.InitializeDataItem    += new Infragistics.Win.InitializeDataItemHandler(OnBindableValueListInitializeDataItem);					

					this.valueList = bindableValueList;
					this.valueList.InitAppearances(this.Appearances );
					// Only lists created here are disposed by the control; a list assigned through
					// the setter stays owned by the caller.
					this.shouldDisposeValueList = true;
					bindableValueList.ListChanged += new ValueListChangedEventHandler( this.ValueList_ListChanged );
                    bindableValueList.SubObjectPropChanged += this.SubObjectPropChangeHandler; 
                
                    bindableValueList.BeforeDropDownResizeStart += this.BeforeDropDownResizeHandler;
                    bindableValueList.AfterDropDownResize += this.AfterDropDownResizeHandler;
				}

				// Reapplied on every get so the list always uses the current editor for MRU and
				// the current checkbox settings.
				this.valueList.MRUListProvider = this.EditorWithCombo;
				this.ApplyCheckedListSettings( this.valueList );

				return this.valueList;
			}

			set
			{
				if ( this.valueList != value )
				{
					// A bound list cannot be swapped; items then come from the data source.
					if ( null != this.valueList && this.valueList.IsBound )
						throw new InvalidOperationException( Shared.SR.GetString( "LE_UltraComboEditor_SetValueListWhenBound" ) );

					// The value is saved before the old list is disposed and reapplied afterwards
					// so it is matched against the new list's items.
					object backupVal = this.Value;

					this.DisposeValueList( );                    

					this.valueList = value;

					this.Value = backupVal;

					if ( null != this.valueList )
					{						
                        this.valueList.ListChanged += new ValueListChangedEventHandler(this.ValueList_ListChanged);
                        this.valueList.InitAppearances(this.Appearances);
                        this.valueList.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                        this.valueList.BeforeDropDownResizeStart += this.BeforeDropDownResizeHandler;
                        this.valueList.AfterDropDownResize += this.AfterDropDownResizeHandler;
					}

                    this.NotifyPropChange(PropertyID.ValueList);
				}
			}
		}

		private void DisposeValueList()
		{
			// Handlers are removed from any list still alive, including one the caller owns, so it
			// no longer calls back into this control.
			if ( null != this.valueList && !this.ValueList.Disposed )
			{
				this.ValueList.ListChanged -= new ValueListChangedEventHandler( this.ValueList_ListChanged );
				this.ValueList.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.valueList.BeforeDropDownResizeStart -= this.BeforeDropDownResizeHandler;
				this.valueList.AfterDropDownResize -= this.AfterDropDownResizeHandler;

				BindableValueList bindableValueList = this.BindableValueList;
				if ( null != bindableValueList )
					bindableValueList.InitializeDataItem -= new InitializeDataItemHandler( this.OnBindableValueListInitializeDataItem );
			}

			// The field is cleared only for an owned list; a caller-owned list stays in the field.
			if ( null != this.valueList && this.shouldDisposeValueList )
			{
				this.valueList.Dispose( );
				this.valueList = null;
				this.shouldDisposeValueList = false;
			}
		}

		#endregion ValueList

		#endregion Behavior

		#region Appearance

        #region DefaultSize

        /// <summary>
        /// Returns the default size.
        /// </summary>
        [Browsable(false)]
        protected override Size DefaultSize
        {
            get
            {
                return new System.Drawing.Size(EditorWithTextDropDownControlBase.defaultDropDownBasedControlWidth, EditorWithTextDropDownControlBase.defaultDropDownBasedControlHeight);
            }
        }

        #endregion // DefaultSize
		
		#region AutoComplete

		/// <summary>
		/// Determines whether the AutoComplete feature is used or not.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_AutoComplete")]
		[LocalizedCategory("LC_Behavior")]
		[Obsolete("This property has been deprecated; use the AutoCompleteMode property instead.", false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool AutoComplete 
		{ 
			get { return this.AutoComplete_Legacy; }
			set { this.AutoComplete_Legacy = value; }
		}

		internal bool AutoComplete_Legacy 
		{ 
			get { return this.autoCompleteMode == AutoCompleteMode.Append; }
			set { this.AutoCompleteMode = value ? AutoCompleteMode.Append : AutoCompleteMode.None; }
		}

		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected bool ShouldSerializeAutoComplete( )
		{
			return false;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAutoComplete( )
		{
			this.AutoComplete_Legacy = false;
		}

		#endregion AutoComplete

		#region AutoCompleteMode
		/// <summary>
		/// Determines whether the AutoComplete or AutoSuggest features are used and if so whether the appended and/or suggested text uses the members of the list of all items or just those that are visible.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_AutoCompleteMode")]
		[LocalizedCategory("LC_Behavior")]
		public AutoCompleteMode AutoCompleteMode
		{
			get
			{
				return this.autoCompleteMode;
			}

			set
			{
				if ( value != this.autoCompleteMode )
				{
					if (!Enum.IsDefined(typeof(AutoCompleteMode), value))
					{
						throw new InvalidEnumArgumentException("AutoCompleteMode", (int)value, typeof(AutoCompleteMode));
					}

					this.autoCompleteMode = value;
					this.NotifyPropChange( PropertyID.AutoCompleteMode );
				}
			}
		}


		/// <summary>
		/// This property returns the actual AutoCompleteMode that this combo will use.
		/// </summary>
		/// <remarks>
		/// This property's job is to translate Default into the actual AutoCompleteMode. If this control's
		/// AutoCompleteMode is set to Default, then this property will return None.
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AutoCompleteMode AutoCompleteModeResolved
		{
			get
			{
				// Default resolves to None.
				return AutoCompleteMode.Default == this.autoCompleteMode
					? AutoCompleteMode.None
					: this.autoCompleteMode;
					
			}
		}


		/// <summary>
		/// Returns true if AutoCompleteMode property is different from its default value.
		/// </summary>
		/// <returns>True if AutoCompleteMode property is different from its default value.</returns>
		protected bool ShouldSerializeAutoCompleteMode()
		{
			return AutoCompleteMode.Default != this.autoCompleteMode;
		}
		
		/// <summary>
		/// Resets AutoCompleteMode to its default value AutoCompleteMode.Default.
		/// </summary>
		public void ResetAutoCompleteMode()
		{
			this.AutoCompleteMode = AutoCompleteMode.Default;
		}
		#endregion AutoCompleteMode

		#region AutoSuggestFilterMode
		/// <summary>
		/// Determines how the text typed by the user is matched against the items when filtering the suggested list.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_AutoSuggestFilterMode")]
		[LocalizedCategory("LC_Behavior")]
		public AutoSuggestFilterMode AutoSuggestFilterMode
		{
			get
			{
				return this.autoCompleteFilterMode;
			}

			set
			{
				if ( value != this.autoCompleteFilterMode )
				{
					if (!Enum.IsDefined(typeof(AutoSuggestFilterMode), value))
					{
						throw new InvalidEnumArgumentException("AutoSuggestFilterMode", (int)value, typeof(AutoSuggestFilterMode));
					}

					this.autoCompleteFilterMode = value;
					this.NotifyPropChange( PropertyID.AutoSuggestFilterMode );
				}
			}
		}


		/// <summary>
		/// This property returns the actual AutoSuggestFilterMode that this combo will use when doing autosuggest.
		/// </summary>
		/// <remarks>
		/// This property's job is to translate Default into the actual AutoSuggestFilterMode.
		/// If this control's AutoSuggestFilterMode is set to Default then this property will return StartsWith.
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]	
		public AutoSuggestFilterMode AutoSuggestFilterModeResolved
		{
			get
			{
				// Default resolves to StartsWith.
				return AutoSuggestFilterMode.Default == this.autoCompleteFilterMode
					? AutoSuggestFilterMode.StartsWith
					: this.autoCompleteFilterMode;
					
			}
		}


		/// <summary>
		/// Returns true if AutoSuggestFilterMode property is different from its default value.
		/// </summary>
		/// <returns>True if AutoSuggestFilterMode property is different from its default value.</returns>
		protected bool ShouldSerializeAutoSuggestFilterMode()
		{
			return AutoSuggestFilterMode.Default != this.autoCompleteFilterMode;
		}
		
		/// <summary>
		/// Resets AutoSuggestFilterMode to its default value AutoSuggestFilterMode.Default.
		/// </summary>
		public void ResetAutoSuggestFilterMode()
		{
			this.AutoSuggestFilterMode = AutoSuggestFilterMode.Default;
		}

		#endregion AutoSuggestFilterMode

		#region CheckedListSettings

		/// <summary>
		/// Provides the behavior related to value lists having check boxes.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_CheckedListSettings")]
		[LocalizedCategory("LC_Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public CheckedListSettings CheckedListSettings
		{
			get
			{
				if ( null == this.checkedListSettings )
				{
					this.checkedListSettings = new CheckedListSettings( this );
					this.checkedListSettings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.checkedListSettings;
			}
		}

		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		protected bool ShouldSerializeCheckedListSettings()
		{
			if ( null != this.checkedListSettings )
				return this.checkedListSettings.ShouldSerialize( );

			return false;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		public void ResetCheckedListSettings()
		{
			if ( null != this.checkedListSettings )
				this.checkedListSettings.Reset( );
		}

		internal bool IsValueProvidedByCheckedItems
		{
			get
			{
				// Checked items supply the value only when the settings exist, the value source is
				// CheckedItems and a checkbox style is set.
				return null != this.checkedListSettings
					&& EditorWithComboValueSource.CheckedItems == this.checkedListSettings.EditorValueSource
					&& CheckStyle.None != this.checkedListSettings.CheckBoxStyle;
			}
		}

		#endregion // CheckedListSettings


		#region Text
		/// <summary>
		/// Indicates the text to be displayed in the control.
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_Text")]
		[LocalizedCategory("LC_Data")]
		[Bindable(true)]
		public override string Text
		{
			get
			{
				// With checked items providing the value, the text is built from the checked
				// values joined by the resolved separator, independent of the cached index.
				if ( this.IsValueProvidedByCheckedItems )
				{
					ICheckedItemList iCIL = this.ValueList;
					return iCIL.GetText( iCIL.Value, this.checkedListSettings.ListSeparatorResolved );
				}

				if (!this.EditorWithCombo.IsInEditMode)
				{
					string lvValue = GetText();

					if (lvValue == null)
						lvValue = string.Empty;									

					return lvValue;
				}
				else
				{
					EditorWithCombo iEditor = (EditorWithCombo)this.ControlEditor;

                    // Just return the combo's edit text always while in edit mode
                    return iEditor.CurrentEditText;
				}
		
			}
			set
			{
				// In CheckedItems mode, simply delegate to the CheckedListSettings.
				// 
				if ( this.IsValueProvidedByCheckedItems )
				{
					this.checkedListSettings.SetControlTextHelper( value );
					return;
				}

                bool fireValueChanged = false;

				// The previous index is captured before any change so the finally block can decide
				// whether SelectionChanged is due.
				int prevSelIndex = this.cachedSelectedIndex;
				try
				{
					// Setting the same text is a no-op: fireValueChanged stays false and the
					// finally block raises nothing.
					if ( value != this.GetText( ) )
					{
						fireValueChanged = true;

						object val = this.EditorWithCombo.GetDataFilteredDestinationValue( value, ConversionDirection.DisplayToEditor, this.Owner, this );

						EditorWithCombo editor = this.EditorWithCombo;

						if ( editor.IsInEditMode )
						{
							editor.SetEditorValueInternal( val );
						}
						else
						{
							IValueList iList = this.ValueList;

							// First try to find the exact item based on the string entered.
							//
							int index = -1;

							if ( val != null )
							{
								iList.GetText( val, ref index );
							}

							this.cachedSelectedIndex = index;

							// A DropDownList cannot show text that matches no item, so unmatched
							// text clears the display instead.
							if ( this.DropDownStyle == DropDownStyle.DropDownList && this.cachedSelectedIndex == -1 )
							{
								this.SetText( string.Empty );
							}
							else
							{
								this.SetText( value );
							}
						}
					}
				}
				finally
				{
					// Events are raised in finally so they still fire if the conversion or lookup
					// throws after the text was found to differ.
					if ( fireValueChanged )
					{
						this.Modified = true;

						// In edit mode the editor raises its own change notifications, so only the
						// property change and repaint happen here.
						if ( !this.EditorWithCombo.IsInEditMode )
						{
							this.FireValueChanged( new EventArgs( ) );

							base.OnTextChanged( new EventArgs( ) );

							if ( prevSelIndex != this.cachedSelectedIndex )
							{
								this.FireSelectionChanged( new EventArgs( ) );
							}
						}

						this.NotifyPropChange( PropertyID.Text );

						this.SafeDirtyChildElements( );
					}
				}
			}	
		}
		#endregion Text

		#region Value
		/// <summary>
		/// The item for which the text is displayed
		/// </summary>
		[LocalizedDescription("LD_UltraComboEditor_P_Value")]
		[LocalizedCategory("LC_Data")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Bindable(true)]
		public override object Value
		{
			get
			{
				if ( this.IsValueProvidedByCheckedItems )
				{
					ICheckedItemList iCIL = this.ValueList;
					return iCIL.Value;
				}

				string curEditText;

				if (!this.EditorWithCombo.IsInEditMode || this.EditorWithCombo.IsEnteringEditMode)
				{
					curEditText =  this.GetText();
				}
				else
				{
                    // Always use the combo's edit text while in edit mode
					curEditText = this.EditorWithCombo.CurrentEditText;
				}

				// With no selection and no text the control reports an empty value: string.Empty
				// when Nullable is false, null when it is true. Callers comparing against null
				// must check Nullable first.
				if (this.cachedSelectedIndex == -1 && (curEditText == null || curEditText.Length == 0))
				{
                    if (!this.Nullable)
					    return string.Empty;
                    else
                        return null;
				}
			
                // While editing (but not while entering edit mode) the value comes from the
                // editor, and an invalid edit reads as null rather than the typed text.
                if (this.EditorWithCombo.IsInEditMode && !this.EditorWithCombo.IsEnteringEditMode)
                {
                    if (this.EditorWithCombo.IsValid)
                    {
                        return this.EditorWithCombo.Value;
                    }

					return null;
                }

				// No cached selection but some text: DropDownList yields null, otherwise the text
				// is looked up in the list and, if found, the cached index is repaired as a side
				// effect of this getter.
				if ( this.cachedSelectedIndex == -1 )
				{
					if( this.DropDownStyle == DropDownStyle.DropDownList)
					{
						return null;
					}

					string lvText = this.GetText();
				
					// At design time the raw text is returned without a list lookup; a null text
					// becomes string.Empty unless Nullable is set.
					if ( this.DesignMode || lvText == null )
					{
						if (!this.Nullable && lvText == null)
							return string.Empty;

						return lvText;
					}

                    IValueList list = this.ValueList;
                    if (list != null)
                    {
                        int index = -1;
                        bool filterHandled;

                        object val = this.EditorWithCombo.GetDataFilteredDestinationValue( lvText, ConversionDirection.DisplayToEditor, out filterHandled, this.Owner, this );

                        if ( filterHandled )
                        {
                            list.GetText( val, ref index );
                        }

                        // Text that matches no item is returned as the value itself, so in
                        // DropDown style Value may be a free-typed string rather than a data
                        // value.
                        if (index == -1)
                            return lvText;

                        this.cachedSelectedIndex = index;
                    }
                    else
                        return lvText;
				}
				
				// At this point we should have a valid index in the valuelist
				//
                object dataValue = this.SelectedItem != null ? this.SelectedItem.DataValue : null;
                bool dataValueFilterHandled;
                return this.EditorWithCombo.GetDataFilteredDestinationValue(
                    dataValue, ConversionDirection.EditorToOwner, out dataValueFilterHandled, this.Owner, this );
			}
			set
			{
				if ( this.IsValueProvidedByCheckedItems )
				{
					ICheckedItemList iCIL = this.ValueList;
					iCIL.Value = value as IList;
					return;
				}

                // Equal values are ignored so that no ValueChanged, TextChanged or
                // SelectionChanged is raised for a no-op assignment.
                if ( object.Equals( value, this.Value ) )
					return;

				string curDisplayString = this.GetText();
				int prevIndex = this.cachedSelectedIndex;

				// If setting a null value while there is no selection and no text, there is nothing to do.
				//
				if ( value == null || value == System.DBNull.Value )
				{
                    if ( prevIndex == -1 )
					{
						if ( curDisplayString == null || curDisplayString.Length == 0 )
							return;
					}
				}

				// In edit mode the editor owns the value; the cached index, text and events are
				// left for the editor's own ValueChanged path to update.
				if ( this.EditorWithCombo.IsInEditMode )
				{
					this.EditorWithCombo.Value = value;
					return;
				}

                // The owner value is converted through the data filter before the index lookup, so
                // the lookup sees the editor-side value.
                value = this.EditorWithCombo.GetDataFilteredDestinationValue( value, ConversionDirection.OwnerToEditor, this.Owner, this );

				// The index must be set before SynchronizeText, which reads cachedSelectedIndex to
				// choose the display text.
				this.cachedSelectedIndex = this.GetIndexFromDataValue(value);
					
				// now we need to set the text associated with the new value
				//
				this.SynchronizeText(value);

                // Runs after the index is updated so the currency manager moves to the row of the
                // new item, or to -1 when the value is not in the list.
                this.SynchWithCurrencyManagerHelper();
					
				// dirty child elements because value will be different
				//
				this.SafeDirtyChildElements();
		
				// Event order is ValueChanged, then TextChanged only if the visible text changed,
				// then SelectionChanged only if the index changed.
				this.FireValueChanged( new EventArgs( ) );

				if ( this.GetText() != curDisplayString )
					base.OnTextChanged( new EventArgs( ) );
					
				if ( prevIndex != this.cachedSelectedIndex )
					this.FireSelectionChanged( new EventArgs( ) );

				this.NotifyPropChange( PropertyID.Value);
			}
		}

		#region ButtonStyleResolved

		internal UIElementButtonStyle ButtonStyleResolved
		{
			get 
			{
				return StyleUtils.GetResolvedButtonStyle( this,
					StyleUtils.GetMainRole( this ), this.buttonStyle,
					UIElementButtonStyle.Button3D );
			}
		}

		#endregion // ButtonStyleResolved

		#endregion Value
	
		#region SelectedIndex
		/// <summary>
		/// Specifies the index of the selected valuelistitem.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectedIndex
		{
			get
			{
			// The editor's index is trusted only once edit mode has been fully entered at least
			// once; before that the cached index is authoritative.
			if ( this.EditorWithCombo.IsInEditMode && !this.EditorWithCombo.IsEnteringEditMode
				&& !this.hasNeverEnteredEditModeBefore )
			{
				return this.EditorWithCombo.SelectedIndex;
			}
	
			return this.cachedSelectedIndex;
			}
			set
			{
			if (this.EditorWithCombo.IsInEditMode)
			{
				this.EditorWithCombo.SelectedIndex = value;
				return;
			}

			if ( value == this.cachedSelectedIndex )
			{
				return;
			}

			int prevIndex = this.cachedSelectedIndex;

			string lvOldText = this.GetText();

			int newIndex = value;
			// Out-of-range indexes are coerced to -1 (no selection) rather than rejected.
			this.VerifySelectedIndex( ref newIndex );
			this.cachedSelectedIndex = newIndex;
			
			this.SynchronizeText( );
	
			// Change events fire only when the coerced index actually differs, e.g. setting 99 on
			// a 3-item list while nothing is selected raises nothing.
			if ( prevIndex != this.cachedSelectedIndex )
			{
				this.FireValueChanged( new EventArgs( ) );
				this.FireSelectionChanged( new EventArgs( ) );

				// See if we need to fire the textchanged event
				//
				if ( lvOldText != this.GetText() )
					base.OnTextChanged( new EventArgs( ) );
			}

			this.SafeDirtyChildElements( );

			this.NotifyPropChange( PropertyID.SelectedIndex);
			}
		}
		#endregion SelectedIndex

		#region CheckedItems

		/// <summary>
		/// Returns the collection of the checked items of the underlying value list.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CheckedValueListItemsCollection CheckedItems
		{
			get
			{
				return this.ValueList.CheckedItems;
			}
		}

		#endregion CheckedItems


		#region ItemAppearance

		/// <summary>
		/// Default appearance of items.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraComboEditor_P_ItemAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ItemAppearance
		{
			get
			{
				return this.ValueList.Appearance;
			}

			set
			{
				if ( value != this.ValueList.Appearance )
				{
					this.ValueList.Appearance = value;
					this.NotifyPropChange( PropertyID.ItemAppearance );
				}
			}
		}

		/// <summary>
		/// Resets the appearance.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetItemAppearance( )
		{
			if ( this.HasItemAppearance )
			{
				this.ValueList.ResetAppearance( );
				this.NotifyPropChange( PropertyID.ItemAppearance );
			}
		}

		/// <summary>
		/// Returns the underlying value list items collection.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_UltraComboEditor_P_Items")]
		[LocalizedCategory("LC_Data")]
		[Editor("Infragistics.Win.UltraWinEditors.ItemsUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		public virtual ValueListItemsCollection Items
		{
			get
			{
				return this.ValueList.ValueListItems;
			}
		}

        /// <summary>
        /// Resets the Items property to its default value.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public virtual void ResetItems()
        {
            this.Items.Clear();
        }

		/// <summary>
		/// Returns true if the items have an appearance.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool HasItemAppearance
		{
			get
			{
				return null != this.ItemAppearance;
			}
		}

		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		protected bool ShouldSerializeItemAppearance()
		{
			if ( this.HasItemAppearance )
				return this.ItemAppearance.ShouldSerialize();

			return false;
		}

		/// <summary>
		/// Resolves the appearance values based on the control settings
		/// </summary>
		/// <param name="appearance">AppearanceData structure to update</param>
		/// <param name="requestedProps">Flags indicating which members need to be resolved</param>
		public void ResolveItemAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps  )
		{
			if ( this.ValueList.HasAppearance )
				this.ValueList.Appearance.MergeData(ref appearance, ref requestedProps);

			// Setup some defaults based on the combo editor control
			//
			if( (requestedProps & AppearancePropFlags.BackColor) != 0 && 
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor )  )
			{
				appearance.BackColor = SystemColors.Window;
				requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)AppearancePropFlags.BackColor);
			}
			
			if( (requestedProps & AppearancePropFlags.BackColorDisabled) != 0 && 
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BackColorDisabled )  )
			{
				appearance.BackColorDisabled = SystemColors.Window;
				requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)AppearancePropFlags.BackColorDisabled);
			}

			if( (requestedProps & AppearancePropFlags.ForeColor) != 0 && 
				!appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor )  )
			{
				appearance.ForeColor = SystemColors.ControlText;
				requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)AppearancePropFlags.ForeColor);
			}

			if( (requestedProps & AppearancePropFlags.ForeColorDisabled) != 0 && 
				!appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColorDisabled )  )
			{
				appearance.ForeColorDisabled = SystemColors.ControlDark;
				requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)AppearancePropFlags.ForeColorDisabled);
			}

			if( (requestedProps & AppearancePropFlags.BorderColor) != 0 && 
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor )  )
			{
				appearance.BorderColor = SystemColors.WindowText;
				requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)AppearancePropFlags.BorderColor);
			}

			if( (requestedProps & AppearancePropFlags.TextHAlign) != 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appearance.TextHAlign = HAlign.Left;
				requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)AppearancePropFlags.TextHAlign);
			}
			
			if( (requestedProps & AppearancePropFlags.TextVAlign) != 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)AppearancePropFlags.TextVAlign);
			}

			if( (requestedProps & AppearancePropFlags.ImageHAlign) != 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{
				appearance.ImageHAlign = HAlign.Left;
				requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)AppearancePropFlags.ImageHAlign);
			}
			
			if( (requestedProps & AppearancePropFlags.ImageVAlign) != 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)AppearancePropFlags.ImageVAlign);
			}

            this.ResolveRemainingFontSettings(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Resolves the appearance values of the drop down button based on the control settings
		/// </summary>
		/// <param name="appearance">AppearanceData structure to update</param>
		/// <param name="requestedProps">Flags indicating which members need to be resolved</param>
		public void ResolveButtonAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			if ( this.HasButtonAppearance )
				this.ButtonAppearance.MergeData( ref appearance, ref requestedProps );

			if( (requestedProps & AppearancePropFlags.BorderColor3DBase) != 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.BorderColor3DBase ) )
			{
				appearance.BorderColor3DBase = SystemColors.Control;
				requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)AppearancePropFlags.BorderColor3DBase);
			}

			if( (requestedProps & AppearancePropFlags.TextHAlign) != 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
			{
				appearance.TextHAlign = HAlign.Center;
				requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)AppearancePropFlags.TextHAlign);
			}

			if( (requestedProps & AppearancePropFlags.TextVAlign) != 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.TextVAlign ) )
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)AppearancePropFlags.TextVAlign);
			}

			if( (requestedProps & AppearancePropFlags.ImageHAlign) != 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.ImageHAlign ) )
			{
				appearance.ImageHAlign = HAlign.Center;
				requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)AppearancePropFlags.ImageHAlign);
			}

			if( (requestedProps & AppearancePropFlags.ImageVAlign) != 0 &&
				!appearance.HasPropertyBeenSet( AppearancePropFlags.ImageVAlign ) )
			{
				appearance.ImageVAlign = VAlign.Middle;
				requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)AppearancePropFlags.ImageVAlign);
			}

			this.ResolveRemainingFontSettings( ref appearance, ref requestedProps );
		}

		internal bool ResolveSelectedTextAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.MergeAppearance( ref appearance, ref requestedProps );

			// Highlight colours apply only to a focused, closed DropDownList outside the Vista
			// style; true means they were applied.
			if ( !this.Focused 
				|| this.DropDownStyle == DropDownStyle.DropDown 
				|| this.EditorWithCombo.IsDroppedDown 
				|| this.DisplayStyleResolved == EmbeddableElementDisplayStyle.WindowsVista )
				return false;

			appearance.BackColor = SystemColors.Highlight;
			requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)AppearancePropFlags.BackColor);

			appearance.ForeColor = SystemColors.HighlightText;
			requestedProps = (AppearancePropFlags)((long)requestedProps & ~(long)AppearancePropFlags.ForeColor);

			return true;
		}

		#endregion ItemAppearance

		#region ButtonAppearance

		/// <summary>
		/// Determines the appearance of the button.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedDescription("LD_UltraComboEditor_P_ButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
        public AppearanceBase ButtonAppearance
		{
			get
			{
				if(this.buttonAppearance == null)
				{
					this.buttonAppearance = new AppearanceHolder();
					this.buttonAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				this.buttonAppearance.Collection = this.Appearances;

				return this.buttonAppearance.Appearance;
			}
			set
			{
                // An unchanged appearance still assigns when the holder is empty, so the first
                // assignment is always stored.
                if (this.buttonAppearance == null || !this.buttonAppearance.HasAppearance || this.buttonAppearance.Appearance != value)
				{
					if(this.buttonAppearance == null)
					{
						this.buttonAppearance = new AppearanceHolder();
						this.buttonAppearance.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}


					this.buttonAppearance.Collection = this.Appearances;
					this.buttonAppearance.Appearance = value;

					// Since this is a property where we do not increment the
					// UI version - we need to be sure to invalidate the control.
					//
					mainElement.Invalidate();

					this.NotifyPropChange( PropertyID.ButtonAppearance );
                }
			}
		}

		/// <summary>
		/// returns true if the button has it's own appearance
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
        public bool HasButtonAppearance
		{
			get
			{
				return null != this.buttonAppearance;
			}
		}

		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		protected bool ShouldSerializeButtonAppearance()
		{
			if (this.HasButtonAppearance)
				return this.buttonAppearance.ShouldSerialize();
			return false;
		}

		/// <summary>
		/// Resets the appearance.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonAppearance()
		{
			if( this.HasButtonAppearance )
			{
				this.buttonAppearance.Reset();
                
				this.SafeDirtyChildElements( );

				this.NotifyPropChange( PropertyID.ButtonAppearance );
			}
		}

		#endregion //ButtonAppearance

		#region OnSubObjectPropChanged

		/// <summary>
		/// Invoked when a property of a sub object has changed.
		/// </summary>
		/// <param name="propChangeInfo">Information about the property change.</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			if ( this.Created )
			{
				// Font or image changes can change the preferred height, so the control is
				// auto-sized again.
				if ( null != propChangeInfo.FindPropId( AppearancePropIds.FontData ) 
					|| null != propChangeInfo.FindPropId( AppearancePropIds.Image ) )
					this.AutoSizeControl( );

				this.SafeDirtyChildElements( );

				if ( (AppearancePropIds)propChangeInfo.PropId == AppearancePropIds.FontData 
					|| (AppearancePropIds)propChangeInfo.PropId == AppearancePropIds.Image )
					this.AutoSizeControl( );

				// Value list changes are reported as ItemAppearance when an appearance triggered
				// them, otherwise as ValueList.
				if ( propChangeInfo.Source == this.ValueList )
				{
					if ( null != propChangeInfo.Trigger && propChangeInfo.Trigger.PropId is AppearancePropIds )
						this.NotifyPropChange( PropertyID.ItemAppearance, propChangeInfo.Trigger );
					else
						this.NotifyPropChange( PropertyID.ValueList, propChangeInfo.Trigger );
				}

				if ( propChangeInfo.PropId is AppearancePropIds )
				{
					if ( propChangeInfo.Source == this.Appearance )
					{
						this.NotifyPropChange( PropertyID.Appearance, propChangeInfo );

						// Control appearance feeds item rendering, so the list's contents version
						// is bumped to redraw.
						ValueList list = this.valueList;
						if ( null != list )
							list.BumpContentsVersion( );
					}
					else if ( propChangeInfo.Source == this.ButtonAppearance )
					{
						this.NotifyPropChange( PropertyID.ButtonAppearance, propChangeInfo );
					}
					else if ( propChangeInfo.Source == this.NullTextAppearance )
					{
						this.NotifyPropChange( PropertyID.NullTextAppearance, propChangeInfo );
					}
				}

				if ( this.HasAppearance && this.controlAppearance.RootAppearance == propChangeInfo.Source )
					this.SyncBackColor( );

				if ( propChangeInfo.Source == this.checkedListSettings )
				{
					// Checkbox setting changes redraw only while closed and alive.
					if ( !this.DroppedDown && !this.IsDisposed && !this.Disposing )
						this.UIElement.DirtyChildElements( true );

					this.NotifyPropChange( PropertyID.CheckedListSettings, propChangeInfo );
				}
			}
		}

		#endregion OnSubObjectPropChanged
		
		#region Resetting Properties

		/// <summary>
		/// Resets the dropdown list width to its default value.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void ResetDropDownListWidth( )
		{
			this.DropDownListWidth = this.DefaultDropDownListWidth;
		}
		
		
		/// <summary>
		/// Resets the drop down button alignment property to its default value.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)] 
		public void ResetDropDownButtonAlignment( )
		{
			this.DropDownButtonAlignment = ButtonAlignment.Right;
		}

		
		/// <summary>
		/// Resets the dropdown list alignment property to its default value.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)] 
		public void ResetDropDownListAlignment( )
		{
			this.DropDownListAlignment = Infragistics.Win.DropDownListAlignment.Left;
		}
		
		
		/// <summary>
		/// Resets the drop down button display style property to its default value.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void ResetDropDownButtonDisplayStyle( )
		{
			this.DropDownButtonDisplayStyle = ButtonDisplayStyle.Always;
			this.SafeDirtyChildElements( );
		}
		
		
		/// <summary>
		/// Resets the "button style" for the element to its default value.
		/// </summary>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)] 
		public void ResetButtonStyle( )
		{
			this.ButtonStyle = UIElementButtonStyle.Default;
			this.SafeDirtyChildElements( );
		}


		/// <summary>
		/// Resets the maximum number of items that the drop down list can display at one time.
		/// </summary>
		/// <seealso cref="MaxDropDownItems"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMaxDropDownItems()
		{
			this.MaxDropDownItems = DefaultMaxDropDownItems;
		}

		
		/// <summary>
		/// Resets the sort style to its default value.
		/// </summary>
		/// <seealso cref="SortStyle"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetSortStyle( )
		{
			this.SortStyle = ValueListSortStyle.None;
		}
		
		
		/// <summary>
		/// Resets the dropdown syle to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetDropDownStyle( )
		{
			this.DropDownStyle = DefaultDropDownStyle;
			this.SafeDirtyChildElements( );
		}
		
		
		/// <summary>
		/// Resets has MRU list to its default value.
		/// </summary>
		/// <seealso cref="HasMRUList"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetHasMRUList( )
		{
			this.HasMRUList = DefaultHasMRUList;
		}
		
		
		/// <summary>
		/// Resets the MaxMRUItems to its default value.
		/// </summary>
		/// <seealso cref="MaxMRUItems"/>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMaxMRUItems( )
		{
			this.MaxMRUItems = DefaultMaxMRUItems;
		}
		
		#endregion Resetting Properties

		#region ShouldSerialize Properties
		
		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		protected bool ShouldSerializeDropDownListWidth()
		{
			return this.DropDownListWidth != this.DefaultDropDownListWidth;
		}
		
		
		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		protected bool ShouldSerializeDropDownButtonAlignment()
		{
			return this.dropdownButtonAlignment != ButtonAlignment.Right;
		}
		
		
		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		protected bool ShouldSerializeDropDownListAlignment()
		{
			return this.DropDownListAlignment != DropDownListAlignment.Left;
		}
		
		
		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		protected bool ShouldSerializeDropDownButtonDisplayStyle()
		{
			return this.dropdownButtonDisplayStyle != ButtonDisplayStyle.Always;
		}

		
		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		protected bool ShouldSerializeButtonStyle()
		{
			return this.buttonStyle != UIElementButtonStyle.Default;
		}


		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		protected virtual bool ShouldSerializeItems()
		{
            // Bound items come from the data source and are not serialised.
            if ( this.ShouldSerializeDataSource( ) )
                return false;

			return this.Items.Count > 0;
		}


		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		protected bool ShouldSerializeMaxDropDownItems()
		{
			return this.MaxDropDownItems != this.DefaultMaxDropDownItems;
		}
		
		
		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		protected bool ShouldSerializeSortStyle()
		{
			return this.SortStyle != ValueListSortStyle.None;
		}
		
		
		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		protected bool ShouldSerializeDropDownStyle()
		{
			return this.dropdownStyle != this.DefaultDropDownStyle;
		}
		
		
		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		protected bool ShouldSerializeHasMRUList()
		{
			return this.hasMRUList != this.DefaultHasMRUList;
		}
		
		
		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		protected bool ShouldSerializeMaxMRUItems()
		{
			return this.maxMRUItems != this.DefaultMaxMRUItems;
		}
		
		
		/// <summary>
		/// Indicates whether the property should be persisted.
		/// </summary>
		/// <returns><b>True</b> if the value of the property is not the default; otherwise, <b>false</b>.</returns>
		protected bool ShouldSerializeMRUList()
		{
			return this.mruList != null && this.mruList.Length > 0;
		}

		#endregion ShouldSerialize Properties

		#endregion Appearance

		#endregion Public properties

		#region Non-Browsable

		internal void InternalOnLeave() 
		{ 
			OnLeave(new EventArgs());
		}


        /// <summary>
        /// Updates the properties of the copy editor.
        /// </summary>
        protected internal virtual void SynchronizeEditorProperties()
        {
            this.EditorWithComboCopy.ButtonAlignment = this.EditorWithCombo.ButtonAlignment;
            this.EditorWithComboCopy.ButtonDisplayStyle = this.EditorWithCombo.ButtonDisplayStyle;
            this.EditorWithComboCopy.HasMRUList = this.EditorWithCombo.HasMRUList;
            this.EditorWithComboCopy.MaxMRUItems = this.EditorWithCombo.MaxMRUItems;
        }

		#endregion Non-Browsable

		#region Obsolete Undocumented Items

		internal string GetValueListItemDisplayString(ValueListItem item)
		{
			if ( null == item )
				return string.Empty;
			else if	(item.DisplayText == null || item.DisplayText == String.Empty)
			{
				// Specify that we're converting to string for display formatting
				// so that the data filter conversion can come in to play.
				//
				return Shared.Serialization.Utils.ConvertToString(item.DataValue, true) ;
			}
			else
				return item.DisplayText;
		}

		
		internal void VerifySelectedIndex(ref int newValue)
		{
			// Valid range is -1 to Count-1; anything outside becomes -1. An empty list allows only
			// -1.
			if (  newValue < -1 || newValue > this.Items.Count - 1 )
			{
				newValue = -1;
			}
		}

		internal int GetIndexFromDataValue(object dataValue)
		{
			IValueList iList = this.ValueList;
			if (iList == null)
				return -1;

            int tmpItem	= -1;
			string retStr = iList.GetText(dataValue, ref tmpItem);

			return tmpItem;
		}

		internal void SynchronizeText()
		{
			this.SynchronizeText(null);
		}
		
		internal void SynchronizeText(object currentValue)
		{
			IValueList iList = this.ValueList;
			if (iList == null)
				return;

			// Check for a data filter and make sure it handles the conversion before
			// synchronizing via the valuelist.
			// 
			object dataValue = null;
			// With a data filter the display text for the selected item is converted through it;
			// with no selection it starts as empty.
			if ( this.DataFilter != null )
			{
				if ( this.cachedSelectedIndex == -1 )
				{
					dataValue = string.Empty;
				}
				else
				{
					dataValue = this.EditorWithCombo.GetDataFilteredDestinationValue( iList.GetValue( this.cachedSelectedIndex ), ConversionDirection.EditorToDisplay, this.Owner, this );
				}
			}

			string txtValue;
			if ( this.DataFilter != null && 
				this.EditorWithCombo.CanHandleConversionInternal(ConversionDirection.EditorToDisplay) == DefaultableBoolean.True )
			{
				txtValue = (string)dataValue;

				// In DropDown an unmatched value still shows its own text; in DropDownList an
				// unmatched string shows as empty.
				if (this.DropDownStyle == DropDownStyle.DropDown)
				{
					if (this.cachedSelectedIndex == -1 && currentValue != null)
					{
						bool filterHandled = false;
    
						txtValue = (string)this.EditorWithCombo.GetDataFilteredDestinationValue( currentValue, ConversionDirection.EditorToDisplay, out filterHandled, this.Owner, this );

						// Only call DataValueToText if the data filter didn't handle it.
						//
						if ( !filterHandled )
							txtValue = this.EditorWithCombo.DataValueToText(currentValue, this.Owner, null);
					}
				}
				else if (this.cachedSelectedIndex == -1 && currentValue is string)
				{
					txtValue = string.Empty;
				}
			}
			else
			{
				txtValue = this.cachedSelectedIndex != -1
					? iList.GetText( this.cachedSelectedIndex )
					: string.Empty;

				if (this.DropDownStyle == DropDownStyle.DropDown)
				{
					if (this.cachedSelectedIndex == -1 && currentValue != null)
					{
						txtValue = this.EditorWithCombo.DataValueToText( currentValue, this.Owner, null );
					}
				}
				else if (this.cachedSelectedIndex == -1 && currentValue is string)
				{
					txtValue = string.Empty;
				}
			}

			this.SetText( txtValue );
		}

		
		internal void SafeDirtyChildElements()
		{
			if ( null != this.UIElement )
				this.UIElement.DirtyChildElements(true);
		}

		internal bool HasSelectedItemDataValueChanged(int lastSelectedIndex)
		{
			object dv1;
			if ( lastSelectedIndex != -1 && lastSelectedIndex < this.Items.Count )
				dv1 = this.Items[lastSelectedIndex].DataValue;
			else
				dv1 = null;

			object dv2;
			if ( this.cachedSelectedIndex != -1 && this.cachedSelectedIndex < this.Items.Count )
				dv2 = this.Items[this.cachedSelectedIndex].DataValue;
			else
				dv2 = null;

			// Data values are compared by reference, so equal boxed values from different items
			// count as changed.
			return dv1 != dv2;
		}
		#endregion Obsolete Undocumented Items

		#region Infragistics Internal

		#region SelectionChangeCommittedEventHandler

		private EventHandler afterCloseUpEventHandler;
		private EventHandler selectionChangeCommittedEventHandler;
		private EventHandler selectionChangedEventHandler;
		private CancelEventHandler beforeDropDownEventHandler;
		private EventHandler afterDropDownEventHandler;

		/// <summary>
		/// Returns the handler hooked to the editor's SelectionChangeCommitted event.
		/// </summary>
		protected EventHandler SelectionChangeCommittedEventHandler
		{
			get
			{
				if (this.selectionChangeCommittedEventHandler == null)
					this.selectionChangeCommittedEventHandler = new EventHandler(this.OnSelectionChangeCommitted);

				return this.selectionChangeCommittedEventHandler;
			}
		}

		#endregion // SelectionChangeCommittedEventHandler

		#region SelectionChangedEventHandler

		/// <summary>
		/// Returns the handler hooked to the editor's SelectionChanged event.
		/// </summary>
		protected EventHandler SelectionChangedEventHandler
		{
			get
			{
				if (this.selectionChangedEventHandler == null)
					this.selectionChangedEventHandler = new EventHandler(this.OnSelectionChanged);

				return this.selectionChangedEventHandler;
			}
		}
		#endregion // SelectionChangedEventHandler

		#region OnSelectionChangeCommitted
		private void OnSelectionChangeCommitted(object sender, EventArgs args)
		{
			this.OnSelectionChangeCommitted(args);
		}

		/// <summary>
		/// Called by the framework when SelectionChangeCommitted event is fired.
		/// </summary>
		/// <param name="args">Event arguments</param>
        protected virtual void OnSelectionChangeCommitted(EventArgs args)
		{
			this.FireSelectionChangeCommitted( args );
		}

		/// <summary>
		/// Fires the <see cref="SelectionChangeCommitted"/> event.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected internal virtual void FireSelectionChangeCommitted( EventArgs e )
		{
            System.EventHandler eh = (System.EventHandler)this.Events[EVENT_SELECTIONCHANGECOMMITTED];
			if ( null != eh )
                eh( this, e );
		}

		#endregion // OnSelectionChangeCommitted

		#region OnSelectionChanged

		private void OnSelectionChanged(object sender, EventArgs args)
		{
			this.OnSelectionChanged(args);
		}

		/// <summary>
		/// Called by the framework when SelectionChanged event is fired.
		/// </summary>
		/// <param name="args">Event arguments</param>
        protected virtual void OnSelectionChanged(EventArgs args)
		{
			// Keep the cached selected index in sync.
			//
			this.cachedSelectedIndex = this.EditorWithCombo.SelectedIndex;

			// Suppress the event if the selected index change is the result of entering the control.
			// 
			if ( !this.suppressSelectionChanged )
				this.FireSelectionChanged( args );
		}

		/// <summary>
		/// Fires the <see cref="SelectionChanged"/> event.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected internal virtual void FireSelectionChanged( EventArgs e )
		{
            System.EventHandler eh = (System.EventHandler)this.Events[EVENT_SELECTIONCHANGED];
			if ( null != eh )
                eh( this, e );
		}

		#endregion // OnSelectionChanged

		/// <summary>
		/// Fires the <see cref="ItemNotInList"/> event.
		/// </summary>
		/// <param name="e">Event arguments</param>
		internal protected virtual void FireItemNotInList( ValidationErrorEventArgs e )
		{
			ItemNotInListEventHandler hdl = (ItemNotInListEventHandler)this.Events[EVENT_ITEMNOTINLIST];

			if (hdl!= null)
				hdl( this, e );
		}

        /// <summary>
        /// Fires the <see cref="InitializeDataItem"/> event.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected internal virtual void FireInitializeDataItem( InitializeDataItemEventArgs e )
        {
            InitializeDataItemHandler hdl = (InitializeDataItemHandler)this.Events[EVENT_INITIALIZEDATAITEM];

            if ( hdl != null )
                hdl( this, e );
        }


        /// <summary>
		/// Raises the Validating event
		/// </summary>
		protected override void OnValidating(CancelEventArgs e)
		{
			//	if the item that is entered is not in the list
			//
			if ( !this.IsItemInList() )
			{
				// The args carry the last value known to be in the list and the current text.
				ValidationErrorEventArgs valError = new ValidationErrorEventArgs( this.lastValidValue, this.Text );

				valError.Beep = false;

				// LimitToList sets the default for keeping focus; an ItemNotInList handler may
				// change RetainFocus and Beep.
				if ( this.LimitToList )
				{
					valError.RetainFocus = true;
				}
				else
				{
					valError.RetainFocus = false;
				}

				this.FireItemNotInList( valError );

				if ( valError.Beep )
					System.Media.SystemSounds.Beep.Play();

				if (valError.RetainFocus)
				{					
					e.Cancel = true;
				}
			}

			// Base validation runs only when not cancelled; a cancelled validation goes through
			// the helper instead.
			if (!e.Cancel)
			{
				base.OnValidating (e);
				return;
			}

			this.OnValidatingHelper(e, false);
		}

		/// <summary>
		/// Called by the framework when ValueChanged event is fired.
		/// </summary>
		/// <param name="args">Event arguments</param>
		protected override void OnValueChanged( EventArgs args )
		{
			// In checked-items mode the text is rebuilt from the editor without writing it back
			// into the value, which would re-enter this path.
			if ( this.IsValueProvidedByCheckedItems )
			{
				string prevText = this.GetText( );
				string editText = this.Editor.CurrentEditText;
				bool fireTextChanged = !string.Equals( prevText, editText );
				this.FireValueChanged( EventArgs.Empty );

				if( fireTextChanged )
				{
					this.SetText( editText );
					// Make sure to not update the value of the control.
					// 
					this.CheckedListSettings.SetControlTextHelper( editText, false );
					base.OnTextChanged( EventArgs.Empty );
				}
				return;
			}

			// Save the current text to later do an equivalence test
			//
			string prevEditText = this.GetText();

			EditorWithCombo combo = this.EditorWithCombo;
			EditorWithCombo.AutoCompleteInfo aci = null != combo && combo.IsInEditMode 
				? combo.AutoCompleteModeInfo : null;
			// While the filtered suggest list is handling typed text, only the text is mirrored;
			// the selection is not resolved until typing settles.
			if ( null != aci && aci.IsFilteredDropDownVisible && aci.IsProcessingTextChanged )
			{
				string txt = combo.CurrentEditText;
				this.SetText( txt );
				if ( !string.Equals( txt, prevEditText ) )
					this.OnTextChanged( EventArgs.Empty );

				this.FireValueChanged( EventArgs.Empty );
			}
			else
			{
				// Synchronize cachedSelectedIndex with the editor.
				// 
                int prevIndex = this.cachedSelectedIndex;
				// Mirror the editor's index first; the DropDownList branch below may override it
				// from the converted value.
				if ( this.cachedSelectedIndex != this.EditorWithCombo.SelectedIndex )
					this.cachedSelectedIndex = this.EditorWithCombo.SelectedIndex;

				// An invalid edit is treated as a null value, which in DropDownList clears the
				// selection.
				object newValue = !this.EditorWithCombo.IsValid ? null : this.EditorWithCombo.GetDataFilteredDestinationValue( this.EditorWithCombo.Value, ConversionDirection.OwnerToEditor, this.Owner, this );

				if ( this.DropDownStyle == DropDownStyle.DropDownList )
				{
					if ( null == newValue )
					{
						this.cachedSelectedIndex = -1;
					}
					else
					{
						IValueList iList = this.ValueList;
						// The lookup writes the found index directly into cachedSelectedIndex, or
						// -1 when newValue matches no item.
						iList.GetText( newValue, ref this.cachedSelectedIndex );
					}
				}


				this.SynchronizeText( newValue );
                
				this.SynchWithCurrencyManagerHelper();

                // ValueChanged is raised when the selected item's data value changes by reference;
                // the next branch covers DropDown edits whose data value is unchanged but whose
                // text differs.
                if (this.HasSelectedItemDataValueChanged(prevIndex))
				{
					this.Modified = true;
					this.FireValueChanged( args );
				}
				// The data values may match while the display text differs.
				//
				else if (this.DropDownStyle == DropDownStyle.DropDown && prevEditText != this.GetText())
				{
					this.Modified = true;
					this.FireValueChanged( args );
				}

				// See if we need to fire the textchanged event
				//
				if ( prevEditText != this.GetText() )
				{
					this.Modified = true;
					this.OnTextChanged( new EventArgs( ) );
				}
			}
		}


		// Invoked when the contents of the value list have changed.
		private void ValueList_ListChanged(object sender, ValueListChangedEventArgs e)
		{
			try
			{
				IValueList valueList = this.ValueList;
				if ( null != valueList )
				{
					string editText = this.GetText( );

					// An index beyond Count (items removed) counts as no selection text.
					string dataText = this.cachedSelectedIndex >= 0 && this.cachedSelectedIndex < this.Items.Count
						? valueList.GetText( this.cachedSelectedIndex ) : string.Empty;

					// If the list changed under the selection, the index is recomputed from the
					// current text; -1 when the text is gone.
					if ( editText != dataText )
					{
						int tmpInt = -1;
						valueList.GetValue( editText, ref tmpInt );

						this.cachedSelectedIndex = tmpInt;
					}
				}
			}
			finally
			{
				this.SafeDirtyChildElements();
			}
		}

		#region OnBeforeDropDown
		private void OnBeforeDropDown(object sender, CancelEventArgs args)
		{
			// The list only drops down for a focused control; the unfocused request is cancelled
			// before user handlers see it.
			if(!this.Focused)
			{
				args.Cancel = true;
				return;
			}

			this.OnBeforeDropDown(args);
		}

        /// <summary>
        /// Invoked before the drop down is displayed.
        /// </summary>
        protected virtual void OnBeforeDropDown( CancelEventArgs args )
        {
            this.FireBeforeDropDown( args );
        }
		#endregion OnBeforeDropDown

		#region OnAfterDropDown
		private void OnAfterDropDown(object sender, EventArgs args)
		{
			this.OnAfterDropDown(args);
		}

		/// <summary>
		/// Invoked after the drop down is displayed.
		/// </summary>
        protected virtual void OnAfterDropDown(EventArgs args)
        {
            this.FireAfterDropDown( args );
        }

		#endregion OnAfterDropDown

		
		#region OnAfterCloseUp
		private void OnAfterCloseUp(object sender, EventArgs args)
		{
			this.OnAfterCloseUp(args);
		}

		/// <summary>
		/// Invoked after the drop down list is closed.
		/// </summary>
		protected virtual void OnAfterCloseUp(EventArgs args)
		{
            this.FireAfterCloseUp( args );
		}
		#endregion OnAfterCloseUp

		#region OnBeforeExitEditMode

		/// <summary>
		/// Invoked before edit mode is exited.
		/// </summary>
        protected override void OnBeforeExitEditMode(BeforeExitEditModeEventArgs args)
		{
			if ( !this.IsDisposed ) // exit edit mode could dispose us
			{
				if (autoCompleteMode == AutoCompleteMode.Suggest || autoCompleteMode == AutoCompleteMode.SuggestAppend)
				{
					EditorWithCombo combo = this.EditorWithCombo;

					// In suggest modes an unmatched typed entry clears the cached selection so the
					// stale item is not kept after leaving edit.
					if (combo.SelectedIndex == -1 && cachedSelectedIndex != -1)
						cachedSelectedIndex = -1;
				}
			}

			base.OnBeforeExitEditMode(args);

			// A cancelled exit keeps the editor open, so the MRU list is not captured yet.
			if(args.Cancel) return;

			// Save the MRU list so that it is kept even if the value wasn't changed.
			if(!args.Cancel)
			{
				// Get the MRUList from the editor and resave for next edit session
				//
				this.mruList = this.EditorWithCombo.MRUList;
			}

		}

		#endregion OnBeforeExitEditMode

		#region OnAfterEnterEditMode

		/// <summary>
		/// Invoked after edit mode is entered.
		/// </summary>
		protected override void OnAfterEnterEditMode( EventArgs args )
		{
			// The MRU settings are regular properties that can get set after the editor
			// object has been created. See if they've been changed and resynch the editor.
			//
			if (this.MaxMRUItems != this.EditorWithCombo.MaxMRUItems)
			{
				this.EditorWithCombo.MaxMRUItems = this.MaxMRUItems;

				if ( this.HasExternalEditor )
					this.EditorWithComboCopy.MaxMRUItems = this.MaxMRUItems;
			}

			if (this.HasMRUList != this.EditorWithCombo.HasMRUList)
			{
				this.EditorWithCombo.HasMRUList = this.HasMRUList;

				if ( this.HasExternalEditor )
					this.EditorWithComboCopy.HasMRUList = this.HasMRUList;
			}

			if (this.DropDownButtonAlignment != this.EditorWithCombo.ButtonAlignment )
			{
				this.EditorWithCombo.ButtonAlignment = this.DropDownButtonAlignment;
				if ( this.HasExternalEditor )
					this.EditorWithComboCopy.ButtonAlignment = this.DropDownButtonAlignment;
			}

			if (this.DropDownButtonDisplayStyle != this.EditorWithCombo.ButtonDisplayStyle )
			{
				this.EditorWithCombo.ButtonDisplayStyle = this.DropDownButtonDisplayStyle;
				if ( this.HasExternalEditor )
					this.EditorWithComboCopy.ButtonDisplayStyle = this.DropDownButtonDisplayStyle;
			}

			// Reseed our MRUList into the editor.
			this.EditorWithCombo.MRUList = this.mruList;

			if (this.AlwaysInEditMode)
			{
                // Focus entry is suppressed while the text box is touched so OnGotFocus does not
                // enter edit mode again.
                bool prevNoEnter = this.dontEnterEditModeOnFocus;
                this.dontEnterEditModeOnFocus = true;
				this.ControlEditor.TextBox.HideSelection = false;
                this.dontEnterEditModeOnFocus = prevNoEnter;
			}

			if ( this.DropDownStyle == DropDownStyle.DropDown )
				this.ControlEditor.TextBox.AccessibleName = this.AccessibilityObject.Name;

			this.Update();

			this.FireAfterEnterEditMode(args);

			// After the first entry SelectedIndex starts trusting the editor's index.
			if ( hasNeverEnteredEditModeBefore )
			{
				hasNeverEnteredEditModeBefore = false;
			}
		}

		#endregion OnAfterEnterEditMode

		#region FireBeforeDropDown

		/// <summary>
		/// Fires the BeforeDropDown event.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected internal virtual void FireBeforeDropDown( CancelEventArgs e )
		{
            System.ComponentModel.CancelEventHandler h = (System.ComponentModel.CancelEventHandler)this.Events[EVENT_BEFOREDROPDOWN];
			if( h != null )
                h(this, e );
		}
		#endregion FireBeforeDropDown

		#region FireAfterDropDown

		/// <summary>
		/// Fires the AfterDropDown event.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected internal virtual void FireAfterDropDown( EventArgs e )
		{
            System.EventHandler h = (System.EventHandler)this.Events[EVENT_AFTERDROPDOWN];
			if( h != null )
                h( this,e );
		}
		#endregion FireAfterDropDown

		#region FireAfterCloseUp
	
		/// <summary>
		/// Fires the AfterCloseUp event.
		/// </summary>
		/// <param name="e">Event arguments.</param>
		protected internal virtual void FireAfterCloseUp( EventArgs e )
		{
            System.EventHandler h = (System.EventHandler)this.Events[EVENT_AFTERCLOSEUP];
			if( h != null )
                h( this, e );
		}
		#endregion FireAfterCloseUp

		#region BeforeDropDownEventHandler

		/// <summary>
		/// Returns the handler hooked to the editor's BeforeDropDown event.
		/// </summary>
		protected CancelEventHandler BeforeDropDownEventHandler
		{
			get
			{
				if (this.beforeDropDownEventHandler == null)
					this.beforeDropDownEventHandler = new CancelEventHandler(this.OnBeforeDropDown);

				return this.beforeDropDownEventHandler;
			}
		}
		#endregion BeforeDropDownEventHandler

		#region AfterDropDownEventHandler

		/// <summary>
		/// Returns the handler hooked to the editor's AfterDropDown event.
		/// </summary>
		protected EventHandler AfterDropDownEventHandler
		{
			get
			{
				if (this.afterDropDownEventHandler == null)
					this.afterDropDownEventHandler = new EventHandler(this.OnAfterDropDown);
				
				return this.afterDropDownEventHandler;
			}
		}
		#endregion AfterDropDownEventHandler

		#region AfterCloseUpEventHandler

		/// <summary>
		/// Returns the handler hooked to the editor's AfterCloseUp event.
		/// </summary>
		protected EventHandler AfterCloseUpEventHandler
		{
			get
			{
				if (this.afterCloseUpEventHandler == null)
					this.afterCloseUpEventHandler = new EventHandler(this.OnAfterCloseUp);

				return this.afterCloseUpEventHandler;
			}
		}
		#endregion AfterCloseUpEventHandler

		#region Defaults
		/// <summary>
		/// Default UltraComboEditor drop down list width
		/// </summary>
		protected internal virtual int DefaultDropDownListWidth 
		{
			get
			{ 
				return 0; 
			}
		}
		
		/// <summary>
		/// Default UltraComboEditor HasMRUList
		/// </summary>
		protected internal virtual bool DefaultHasMRUList 
		{
			get
			{ 
				return false; 
			}
		}
		
		/// <summary>
		/// Default UltraComboEditor Max MRU items
		/// </summary>
		protected internal virtual int DefaultMaxMRUItems
		{
			get
			{
				return 5;
			}
		}
		
		/// <summary>
		/// Default UltraComboEditor Maximum drop down items
		/// </summary>
		protected internal virtual int DefaultMaxDropDownItems
		{
			get
			{
				return 8;
			}
		}
		
		/// <summary>
		/// Default UltraComboEditor DropDown style
		/// </summary>
		protected internal virtual DropDownStyle DefaultDropDownStyle
		{
			get
			{ 
				return DropDownStyle.DropDown; 
			}
		}
		#endregion Defaults

        #region About

        /// <summary>
		/// Displays the About dialog at design time.
		/// </summary>
		[DesignOnly(true)]
		[LocalizedDescription("LD_UltraComboEditor_P_About")]
		[LocalizedCategory("LC_Design")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ParenthesizePropertyName(true)]
		[Editor(typeof(Shared.AboutDialogEditor), typeof(UITypeEditor))]
		public Object About
		{
			get{ return null; }    
		}

        #endregion //About

		#region IUltraLicensedComponent

		UltraLicense IUltraLicensedComponent.License
		{
			get
			{
				return this.license;
			}
		}

		#endregion IUltraLicensedComponent

		#region OnEnter

		/// <summary>
		/// Invoked when the control is entered.
		/// </summary>
		protected override void OnEnter( EventArgs e )
		{
			try
			{
				// Pushing the cached index into the list raises the editor's SelectionChanged; the
				// flag keeps that from reaching user handlers on mere focus entry.
				this.suppressSelectionChanged = true;
				this.ValueList.SelectedIndex = this.cachedSelectedIndex;
			}
			finally
			{
				this.suppressSelectionChanged = false;
			}

			if ( this.IsValueProvidedByCheckedItems )
			{
				object currentValue = this.Value;
				// In checked-items mode a null current value keeps the previous valid value so
				// ItemNotInList can still report it.
				this.lastValidValue = null == currentValue ? this.lastValidValue : currentValue;
			}
			else
			{
				object val;
				if ( this.IsItemInList( this.Text, out val ) )
					this.lastValidValue = val;
			}

			base.OnEnter( e );

			if ( null != this.EditorWithCombo.ElementBeingEdited 
				&& this.EditorWithCombo.DropDownStyle == DropDownStyle.DropDownList )
				this.EditorWithCombo.ElementBeingEdited.DirtyChildElements( );
		}

		#endregion OnEnter

		#region CreateAccessibilityInstance

		/// <summary>
		/// Creates the accessible object for the control.
		/// </summary>
		protected override AccessibleObject CreateAccessibilityInstance()
		{
			return new UltraComboEditorAccessibleObject( this );
		}

		#endregion CreateAccessibilityInstance

		#region CreateComponentRole

		/// <summary>
		/// Creates the component role used for application styling.
		/// </summary>
		protected override ComponentRole CreateComponentRole()
		{
			return new WinEditorsControlRole( this, StyleUtils.ComponentType.UltraComboEditor );
		}

		#endregion CreateComponentRole

		#region GetText

		/// <summary>
		/// Returns the text of the control.
		/// </summary>
		protected override string GetText()
		{
			if ( this.IsValueProvidedByCheckedItems )
			{
				// With no checked items the text is cleared.
				if ( this.CheckedItems.Count == 0 )
					this.textValue = string.Empty;

				return base.GetText( );
			}

			// In DropDownList with no selection stale text is cleared before the base returns it.
			if ( this.DropDownStyle == DropDownStyle.DropDownList && this.cachedSelectedIndex == -1 )
				this.textValue = string.Empty;

			return base.GetText( );
		}

		#endregion GetText

		#endregion Infragistics Internal

		#region Serialization

		/// <summary>
		/// Determines whether the position of the currency manager of the data source is synchronized with the selected item.
		/// </summary>
        [DefaultValue( false )]
        [LocalizedDescription( "LD_UltraComboEditor_P_SyncWithCurrencyManager" )]
        [LocalizedCategory( "LC_Behavior" )]
        public bool SyncWithCurrencyManager
        {
            get
            {
                return this.syncWithCurrencyManager;
            }
            set
            {
                if ( this.syncWithCurrencyManager == value )
                    return;

                this.syncWithCurrencyManager = value;
                this.NotifyPropChange( PropertyID.SyncWithCurrencyManager );
            }
        }

        #region SynchWithCurrencyManagerHelper

        /// <summary>
        /// Pushes the selected item's row into the currency manager. The flag stops the
        /// PositionChanged handler from pushing the position straight back.
        /// </summary>
        private void SynchWithCurrencyManagerHelper( )
        {
            // Below check is necessary to prevent possible stack overflow.
            // 
            if ( this.isSynchingWithCurrencyManager )
                return;

            if ( this.SyncWithCurrencyManager && this.ValueList.IsBound )
            {
                this.isSynchingWithCurrencyManager = true;

                try
                {
                    BindableValueList bvl = this.ValueList as BindableValueList;

                    if ( null != bvl )
                    {
                        CurrencyManager currMgr = this.CurrencyManager;

                        if ( null != currMgr )
                        {
                            // ListIndex maps a sorted list item back to its source row, so a
                            // sorted list still moves to the right record.
                            int position = this.cachedSelectedIndex != -1
                                ? bvl.ValueListItems[this.cachedSelectedIndex].ListIndex
                                : -1;

                            currMgr.Position = position;
                        }
                    }
                }
                finally
                {
                    this.isSynchingWithCurrencyManager = false;
                }
            }
        }

        #endregion // SynchWithCurrencyManagerHelper

        #region RaiseTextChanged

        internal void RaiseTextChanged( )
        {
            this.OnTextChanged( EventArgs.Empty );
        }

        #endregion // RaiseTextChanged

        #region ApplyCheckedListSettings

        internal virtual void ApplyCheckedListSettings( ValueList valueList )
        {
            if ( null != this.checkedListSettings && null != valueList )
            {
                valueList.CheckBoxStyle = this.checkedListSettings.CheckBoxStyle;
                valueList.CheckBoxAlignment = this.checkedListSettings.CheckBoxAlignment;
            }
        }

        #endregion // ApplyCheckedListSettings

        #region HookDataSourceEvents

        private void HookDataSourceEvents( bool attach )
        {
            this.HookDataSourceEvents( attach, this.CurrencyManager );
        }

        private void HookDataSourceEvents( bool attach, CurrencyManager currencyManager )
        {
            if ( null == currencyManager )
                return;

            if ( attach )
            {
                currencyManager.PositionChanged += new EventHandler( this.currencyManager_PositionChanged );
            }
            else
            {
                currencyManager.PositionChanged -= new EventHandler( this.currencyManager_PositionChanged );
            }
        }

        #endregion // HookDataSourceEvents

        #region currencyManager_PositionChanged
        private void currencyManager_PositionChanged(object sender, EventArgs e)
        {
            this.SynchFromCurrencyManagerHelper( );
        }
        #endregion //currencyManager_PositionChanged

        #region SynchFromCurrencyManagerHelper

        /// <summary>
        /// Pulls the currency manager position into SelectedIndex; guarded by the same flag as the
        /// push direction.
        /// </summary>
        private void SynchFromCurrencyManagerHelper()
        {
            // Below check is necessary to prevent possible stack overflow.
            // 
            if ( this.isSynchingWithCurrencyManager )
                return;

            if ( this.SyncWithCurrencyManager && this.ValueList.IsBound )
            {
                this.isSynchingWithCurrencyManager = true;

                try
                {
                    BindableValueList bvl = this.ValueList as BindableValueList;

                    if ( null != bvl )
                    {
                        CurrencyManager currMgr = this.CurrencyManager;

                        if ( null != currMgr )
                        {
                            ValueListItem itemWithListIndex = bvl.GetItemWithListIndex( currMgr.Position );
                            // A position with no matching item yields IndexOf(null), expected to
                            // be -1, clearing the selection.
                            int newSelIndex = bvl.ValueListItems.IndexOf( itemWithListIndex );

                            if ( this.SelectedIndex != newSelIndex )
                            {
                                this.SelectedIndex = newSelIndex;
                            }
                        }
                    }
                }
                finally
                {
                    this.isSynchingWithCurrencyManager = false;
                }
            }
        }

        #endregion // SynchFromCurrencyManagerHelper

        #region disposableDataSource_Disposed

        private void disposableDataSource_Disposed( object sender, EventArgs e )
        {
            this.HookDataSourceEvents( false );
        }

        #endregion // disposableDataSource_Disposed

        #region CurrencyManager

        private CurrencyManager CurrencyManager
        {
            get
            {
                // The manager is resolved lazily and cached; it stays null until both a binding
                // context and a data source exist.
                if ( this.currencyManager == null
                    && this.BindingContext != null
                    && this.DataSource != null )
                {
                    // Getting the currency manager can throw if the data source is of an unknown data type.
                    //
                    try
                    {
                        // An unsupported data source throws ArgumentException here; it is
                        // swallowed and the control runs without position sync.
                        this.currencyManager = DataBindingUtils.GetCurrencyManager( this.BindingContext, DataSource, DataMember );
                    }
                    catch (ArgumentException)
                    {
                    }
                }

                return this.currencyManager;
            }
        }

        #endregion // CurrencyManager	

        #region OnBindingContextChanged

		/// <summary>
		/// Invoked when the <see cref="System.Windows.Forms.Control.BindingContext"/> property has changed.
		/// </summary>
		/// <param name="e">Event arguments</param>
		protected override void OnBindingContextChanged(EventArgs e)
		{
			// Unhook and hook the currency manager events based on the new binding context
			//
			CurrencyManager oldCurrencyManager = this.currencyManager;
			this.currencyManager = null;
			// The getter is read after the old field so a change in binding context can be
			// detected by comparison.
			CurrencyManager newCurrencyManager = this.CurrencyManager;

			if (oldCurrencyManager != newCurrencyManager)
			{
				// The old manager is unhooked explicitly because the parameterless overload would
				// only see the new one.
				this.HookDataSourceEvents(false, oldCurrencyManager);
				this.HookDataSourceEvents(true);

				this.SynchFromCurrencyManagerHelper();
			}

			base.OnBindingContextChanged(e);
		}

        #endregion // OnBindingContextChanged

        #region RestorePreviousSelection
        internal override void RestorePreviousSelection()
        {
            if (this.wasLastValidationCancelled)
            {
                base.RestorePreviousSelection();
                return;
            }
            
            if( this.ControlEditor.SupportsSelectableText &&
                this.ControlEditor.IsInEditMode)
            {
                this.SelectAll();
            }
        }
        #endregion //RestorePreviousSelection

        #region AutoCompleteIgnoreDiacritics

        /// <summary>
        /// Specifies whether diacritics should be considered when comparing text entered in autocomplete modes.
        /// </summary>
        [DefaultValue( false )]
        [LocalizedCategory( "LC_Behavior" )]
        [LocalizedDescription("LD_UltraComboEditor_P_AutoCompleteIgnoreDiacritics")]
        public bool AutoCompleteIgnoreDiacritics
        {
            get
            {
                return this.EditorWithCombo.AutoCompleteIgnoreDiacritics;
            }
            set
            {
                bool modified = false;
                if ( this.EditorWithComboCopy.AutoCompleteIgnoreDiacritics != value )
                {
                    this.EditorWithComboCopy.AutoCompleteIgnoreDiacritics = value;
                    modified = true;
                }

                if ( this.EditorWithCombo.AutoCompleteIgnoreDiacritics != value )
                {
                    this.EditorWithCombo.AutoCompleteIgnoreDiacritics = value;
                    modified = true;
                }

                if ( modified )
                    this.NotifyPropChange( PropertyID.AutoCompleteIgnoreDiacritics );
            }
        }

        /// <summary>
		/// Returns true when the Ignore Diacritics setting is different from the default
		/// </summary>
        protected bool ShouldSerializeIgnoreDiacritics()
        {
            return this.AutoCompleteIgnoreDiacritics;
        }


        /// <summary>
		/// Resets the ignore diacritics setting to its default setting 
		/// </summary>
		public void ResetIgnoreDiacritics()
        {
			this.AutoCompleteIgnoreDiacritics = false;
        }

        #endregion //AutoCompleteIgnoreDiacritics

        #endregion Serialization	
	
		#region Control Overrides

		#region OnCreateControl

		/// <summary>
		/// Invoked when the control is created.
		/// </summary>
		protected override void OnCreateControl()
		{
			this.PropertyChanged += this.PropertyChangedHandler;

			this.AutoSizeControl( );

			base.OnCreateControl( );

			( (IValueList)this.ValueList ).Activate( this.EditorWithCombo );
			// The list is activated against the editor once the handle exists.
			this.ValueList.ListChanged += new ValueListChangedEventHandler( this.ValueList_ListChanged );
		}

		#endregion OnCreateControl

		#region Dispose

		/// <summary>
		/// Releases the resources used by the control.
		/// </summary>
		/// <param name="disposing">True to release managed resources.</param>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// Position handlers are removed before the list is disposed.
				this.HookDataSourceEvents( false );

				this.DisposeValueList( );

				if ( null != this.checkedListSettings )
				{
					this.checkedListSettings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
					this.checkedListSettings = null;
				}
			}

			base.Dispose( disposing );
		}

		#endregion Dispose

		#region OnGotFocus
		/// <summary>
		/// Invoked when focus is entered.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);

			// Don't enter the edit mode if the dontEnterEditModeOnFocus is set.
			//
			if ( this.dontEnterEditModeOnFocus )
				return;

			if ( !this.EditorWithCombo.IsInEditMode )
			{
				// Edit mode needs the embedded editor element; with none yet created focus stays
				// on the control.
				EditorWithComboUIElement embeddableUI = this.UIElement.GetDescendant(typeof(EditorWithComboUIElement)) as EditorWithComboUIElement;

				if (embeddableUI != null)
					this.EditorWithCombo.EnterEditMode( embeddableUI );
			}

			// If the editor could not be focused, exit edit mode.
			if ( this.EditorWithCombo.IsInEditMode && this.EditorWithCombo.CanFocus && !this.EditorWithCombo.Focus() )
				this.EditorWithCombo.ExitEditMode(false, true);
		}

		#endregion OnGotFocus

        #region OnKeyDown
        /// <summary>
        /// Invoked when a key is pressed down
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled)
                return;
			
			// In DropDownList style keys are forwarded to the owner because there is no text box
			// to receive them.
			if(this.DropDownStyle == DropDownStyle.DropDownList && this.IsInputKey(e.KeyData))
			{   
				Owner.RaiseKeyDown(e);
			}
        }
		#endregion //OnKeyDown

		#region OnKeyPress
		/// <summary>
		/// Invoked when a key is pressed 
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);

			if(e.Handled)
				return;

			if(this.DropDownStyle == DropDownStyle.DropDownList)
			{   
				Owner.RaiseKeyPress(e);
			}
		}
		#endregion //OnKeyPress

		#endregion Control Overrides
	
		#region IsInputKey
		/// <summary>
		/// Determines whether the specified key is a regular input key or a special key that requires preprocessing.
		/// </summary>
		/// <param name="keyData">The key to check.</param>
		/// <returns>True if the key is an input key</returns>
        protected override bool IsInputKey(Keys keyData)
        {
            if(this.DropDownStyle  == DropDownStyle.DropDown)
			{
				// In DropDown style Tab and Shift+Tab are input keys so the editor can process
				// them before focus moves.
				if(keyData == Keys.Tab || keyData == (Keys.Tab | Keys.Shift))
					return true;
            }
            return this.EditorWithCombo.IsInputKey(keyData);
        }
		#endregion IsInputKey

		#region FindString

		/// <summary>
		/// Finds the first item in the combo box that begins with the specified string.
		/// </summary>
		/// <param name="s">The <see cref="String"/> to search for.</param>
		/// <returns>Returns the zero-based index of the first item found;
		/// otherwise, -1 if no match is found.</returns>
		public virtual int FindString( string s )
		{
			return this.ValueList.FindString( s );
		}
		

		/// <summary>
		/// Finds the first item after the given index which begins with the 
		/// given string. The search is not case sensitive.
		/// </summary>
		/// <param name="s">The <see cref="String"/> to search for.</param>
		/// <param name="startIndex">The item 
		/// <STRONG>after</STRONG> which the search starts.</param>
		/// <returns>Returns the zero-based index of the first item found;
		/// otherwise, -1 if no match is found.</returns>
		public virtual int FindString( string s, int startIndex )
		{
			return this.ValueList.FindString( s, startIndex );
		}
		#endregion FindString

		#region FindStringExact
		
		/// <summary>
		/// Finds the first item in the combo box that matches the 
		/// given string.
		/// </summary>
		/// <param name="s">The <see cref="String"/> to search for.</param>
		/// <returns>Returns the zero-based index of the first item found;
		/// otherwise, -1 if no match is found.</returns>
		public virtual int FindStringExact( string s )
		{
			return this.ValueList.FindStringExact( s );
		}
		
		
		/// <summary>
		/// Finds the first item after the given index
		/// that matches the given string.
		/// </summary>
		/// <param name="s">The <see cref="String"/> to search for.</param>
		/// <param name="startIndex">The item <STRONG>after</STRONG> which the search starts.</param>
		/// <returns>Returns the zero-based index of the first item found;
		/// otherwise, -1 if no match is found.</returns>
		public virtual int FindStringExact( string s, int startIndex )
		{
			return this.ValueList.FindStringExact( s, startIndex );
		}

		#endregion FindStringExact

		#region GetItemHeight

		/// <summary>
		/// Returns the height of the text of the specified item.
		/// </summary>
		/// <param name="index">the index of the item whose height you want to find out.</param>
		/// <returns>Height of the text of the specified item.</returns>
		public int GetItemHeight( int index )
		{
			return this.ValueList.GetItemHeight( index );
		}

		#endregion GetItemHeight

		#region GetItemText

		/// <summary>
		/// Returns the text representation of the specified item.
		/// </summary>
		/// <param name="item">the item whose text you want to get</param>
		/// <returns>Returns the text representation of the specified item.</returns>
		public string GetItemText( object item )
		{
			return this.ValueList.GetItemText( item );
		}

		#endregion GetItemText

		#region ResetMRUList
		/// <summary>
		/// Resets the MRUList property to it's default value.
		/// </summary>
		/// <seealso cref="MRUList"/>
		public void ResetMRUList()
		{
			this.MRUList = null;
		}
		#endregion

		#region DropDown
		/// <summary>
		/// Displays the drop down list.
		/// </summary>
		/// <remarks>
		/// <p class="body">The control is focused first; the drop down gets displayed only if the editor is in edit mode.</p>
		/// </remarks>
		public bool DropDown()
		{
			// Focus before entering edit mode or the underlying element does not update.
			//
			this.Focus();

			// The control is focused first; without edit mode the list cannot open and false is
			// returned.
			if(!this.EditorWithCombo.IsInEditMode) 
				return false;

			bool wasDisplayed = this.EditorWithCombo.DropDown();

			// A cursor is set when none is shown so the open list has a visible pointer.
			if ( wasDisplayed && Cursor.Current == null )
				Cursor.Current = Cursors.Default;

			return wasDisplayed;
		}
		#endregion DropDown

		#region CloseUp

		/// <summary>
		/// Hides the drop down list.
		/// </summary>
		public void CloseUp()
		{
			if (!this.EditorWithCombo.IsInEditMode) 
				return;

			this.EditorWithCombo.CloseUp();
		}
		#endregion CloseUp
		
		#region RefreshList

		/// <summary>
		/// Refreshes the contents of the combo.
		/// </summary>
		public virtual void RefreshList()
		{
			this.ValueList.ReSyncContents();
		}
		#endregion RefreshList

		#region IsItemInList

		/// <summary>
		/// Returns true if the specified item is in the list.
		/// </summary>
		/// <returns>Returns true if a ValueListItem with an display text same as that of the current text is in the list.</returns>
		public bool IsItemInList()
        {
			// In CheckedItems mode, check the value provided by the checked items.
			// 
			if ( this.IsValueProvidedByCheckedItems )
				return null != this.Value;

            return this.IsItemInList( this.Text );
        }

		/// <summary>
		/// Returns true if the specified item is in the list.
		/// </summary>
        /// <param name="displayText">The display text to check the list for.</param>
		/// <returns>Returns true if a ValueListItem with an display text same as the specified display text is in the list.</returns>
		public bool IsItemInList( string displayText )
        {
			int index = -1;

            // Index -1 after lookup means the text matches no item's display text.
            object value2 = (this.ValueList as IValueList).GetValue( displayText, ref index );

            if ( index == -1 )
            {
                return false;
            }
            
            return true;
        }

        internal bool IsItemInList(string displayText, out object val)
        {
            int index = -1;

            val = ((IValueList)this.ValueList).GetValue( displayText, ref index );

            if ( -1 == index )            
                return false;            

            return true;
        }

		#endregion IsItemInList

		#region SetCheckState

		/// <summary>
		/// Sets the <see cref="CheckState"/> of all ValueListItems contained in the embendded ValueList
		/// </summary>
		/// <param name="value">The new CheckState</param>
		public void SetCheckState( System.Windows.Forms.CheckState value )
		{
			this.ValueList.SetCheckState( value );
		}
		
		
		/// <summary>
		/// Sets the <see cref="CheckState"/> of the specified ValueListItems.
		/// </summary>
		/// <param name="items">The collection of ValueListItems to be checked</param>
		/// <param name="value">The new CheckState</param>
		public void SetCheckState( System.Collections.Generic.List<ValueListItem> items, System.Windows.Forms.CheckState value )
		{
			this.ValueList.SetCheckState( items, value );
		}
		
		/// <summary>
		/// Sets the <see cref="CheckState"/> of the specified ValueListItems.
		/// </summary>
		/// <param name="items">The array of ValueListItems to be checked</param>
		/// <param name="value">The new CheckState</param>
		public void SetCheckState( ValueListItem[] items, System.Windows.Forms.CheckState value )
		{
			this.ValueList.SetCheckState( items, value );
		}

		#endregion SetCheckState

        #region SelectedItem
        /// <summary>
        /// Specifies the selected valuelistitem.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ValueListItem SelectedItem
        {
            get
            {
                // Keep this in synch with the editor if the edit is active.
                //
                if (this.EditorWithCombo.IsInEditMode && !this.EditorWithCombo.IsEnteringEditMode)
                {
                    int sIndex = this.EditorWithCombo.SelectedIndex;
                    if (sIndex != -1)
                        return this.Items[sIndex];
                    else
                        return null;
                }

                this.VerifySelectedIndex(ref this.cachedSelectedIndex);
                
                if (cachedSelectedIndex == -1)
                    return null;
                
                return this.Items[cachedSelectedIndex];
            }

            set
            {
                int oldValue = this.cachedSelectedIndex;

                string oldText = this.GetText();

                int newIndex;
                if (value != null)
                    newIndex = this.Items.IndexOf(value);
                else
                    newIndex = -1;

                // Keep this in synch with the editor if the edit is active.
                //
                if (this.EditorWithCombo.IsInEditMode && !this.EditorWithCombo.IsEnteringEditMode)
                {
                    this.EditorWithCombo.SelectedIndex = newIndex;
                    return;
                }

				if (value == null)
				{
					if (this.cachedSelectedIndex != -1)
					{
						this.cachedSelectedIndex = -1;
					}
					else 
						// If all we are doing is exiting edit mode on a null value we dont need to proceed
						//
						return;
				}
				else
				{
                    this.cachedSelectedIndex = this.Items.IndexOf(value);
				}

				this.SynchronizeText();

				if (oldValue != this.cachedSelectedIndex)
				{
					this.FireValueChanged(new EventArgs());
					this.FireSelectionChanged(new EventArgs());

					// See if we need to fire the textchanged event
					//
					if ( oldText != this.GetText() )
						base.OnTextChanged( new EventArgs( ) );

					this.NotifyPropChange( PropertyID.SelectedItem);
				}

                this.SafeDirtyChildElements();
			}
		}
		#endregion SelectedItem

		#region UltraComboEditorAccessibleObject

		/// <summary>
		/// Provides information about the base edit control being used inside of the <see cref="UltraComboEditor"/>.
		/// </summary>
		protected class UltraComboEditorAccessibleObject : EditorButtonControlBase.EditorButtonControlAccessibleObject
		{
			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="ownerControl">The <see cref="UltraComboEditor"/> that owns the <see cref="UltraComboEditorAccessibleObject"/>.</param>
			public UltraComboEditorAccessibleObject(UltraComboEditor ownerControl) : base(ownerControl) { }

			/// <summary>
			/// Returns the child accessible object at the specified index.
			/// </summary>
			/// <param name="index">The index of the child <see cref="AccessibleObject"/> to retreive.</param>
			/// <returns>The <see cref="AccessibleObject"/> at the specified index.</returns>
			public override AccessibleObject GetChild(int index)
			{
				if ( index == 0 )
					return base.GetChild( 0 );

				index--;

				// Child 0 is the base; child 1 is the selected item when one exists; the rest
				// shift down.
				if ( index == 0 && ( (UltraComboEditor)this.Owner ).SelectedIndex >= 0 )
					return this.GetSelected();

				index--;

				return this.GetChildControlAccessibleObject( index );
			}

			/// <summary>
			/// Returns the number of child objects.
			/// </summary>
			/// <returns>The number of child objects.</returns>
			public override int GetChildCount()
			{
				int count = base.GetChildCount();

				// One extra child is counted when an item is selected, matching GetChild.
				if( ( (UltraComboEditor)this.Owner ).SelectedIndex >= 0 )
					count++;

				return count;
			}
		}

		#endregion UltraComboEditorAccessibleObject

		#region ItemNotInListEventHandler

		/// <summary>
		/// Represents the method that handles the <see cref="ItemNotInList"/> event.
		/// </summary>
		/// <param name="sender">The control that raised the event.</param>
		/// <param name="e">Event arguments</param>
		public delegate void ItemNotInListEventHandler( object sender, ValidationErrorEventArgs e );

		#endregion ItemNotInListEventHandler
	}
}
