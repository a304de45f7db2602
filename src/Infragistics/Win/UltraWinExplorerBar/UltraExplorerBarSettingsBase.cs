using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System.ComponentModel;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics.CodeAnalysis;

namespace Infragistics.Win.UltraWinExplorerBar
{
    #region UltraExplorerBarSettingsBase

    /// <summary>
    /// Type of base UltraExplorerBar setting object.
    /// </summary>
    public abstract class UltraExplorerBarSettingsBase : SubObjectBase
    {
       
        #region Private Members

        private ShowInkButton showInkButton;
        // member variables
        internal const int defaultMaxLines = 0;
        private Object owner;
        private DefaultableBoolean allowEdit;
        private EmbeddableEditorBase embeddableEditor;
        private Control editorControl;
        private string editorControlName;
        private DefaultableBoolean hotTracking;
        private int maxLines;
        private DefaultableBoolean showToolTips;
        private DefaultableBoolean useMnemonics;
        private Component editorComponent;
        private string editorComponentName;
        #endregion //Private Members

        #region ShowInkButton

		/// <summary>
		/// Returns or sets a value determining whether to ink button appears in the item.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable( false )]		
		public ShowInkButton ShowInkButton 
		{
			get
			{
				return this.showInkButton;
			}
			set
			{
				// Every checked setter verifies the owner first, so a rejected change leaves the
				// field untouched. The notification is raised only when the value actually
				// changes, so setting the current value again is silent.
				this.VerifyCanBeModified(); 												

				if ( value != this.showInkButton ) 
				{ 
					this.showInkButton = value; 

					this.NotifyPropChange( PropertyIds.ShowInkButton );
				}
			}
		}

		/// <summary>
		/// Indicates if the ShowInkButton property should be persisted
		/// </summary>
		/// <returns>True if the property is not set to its default value</returns>
		public bool ShouldSerializeShowInkButton( )
		{
			return this.showInkButton != ShowInkButton.Default;
		}

		/// <summary>
		/// Resets the ShowInkButton property to its default value of ShowInkButton.Default
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetShowInkButton( )
		{
			this.ShowInkButton = ShowInkButton.Default;
		}


		#endregion ShowInkButton

        #region Constructor
        /// <summary>
        /// Initializes a new <see cref="UltraExplorerBarSettingsBase"/> instance.
        /// </summary>
        /// <param name="owner">The object that the properties belong to.</param>
        internal UltraExplorerBarSettingsBase( Object owner )
		{
			this.owner = owner;
		}

		/// <summary>
		/// Deserialization constructor
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SecurityPermission( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
		protected UltraExplorerBarSettingsBase( SerializationInfo info, StreamingContext context )
		{
			// Entries are matched by name, and unknown names are skipped, so streams with extra or
			// missing entries still load. Each read passes the field's current value as the
			// fallback.
			SerializationInfoEnumerator e = info.GetEnumerator();
			
			while ( e.MoveNext( ) )
			{
				SerializationEntry entry = e.Current;
				string name = entry.Name;

				switch ( name )
				{
					#region case "AllowEdit"
					case "AllowEdit":
					
						this.allowEdit = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.allowEdit );
						break;
					#endregion // case "AllowEdit"

					#region case "EditorControlName"
					case "EditorControlName":
					
						this.editorControlName = (string)Utils.DeserializeProperty( entry, typeof( string ), this.editorControlName );
						break;
					#endregion // case "EditorControlName"

					#region case "EditorComponentName"
					case "EditorComponentName":
					
						this.editorComponentName = (string)Utils.DeserializeProperty( entry, typeof( string ), this.editorComponentName );
						break;
					#endregion // case "EditorComponentName"

					#region case "ShowInkButton"
					case "ShowInkButton":
					
						this.showInkButton = (ShowInkButton)Utils.DeserializeProperty( entry, typeof( ShowInkButton ), this.showInkButton );
						break;
					#endregion // case "ShowInkButton"

					#region case "HotTracking"
					case "HotTracking":
					
						this.hotTracking = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.hotTracking );
						break;
					#endregion // case "HotTracking"

					#region case "MaxLines"
					case "MaxLines":
					
						this.maxLines = (int)Utils.DeserializeProperty( entry, typeof( int ), this.maxLines );
						break;
					#endregion // case "MaxLines"

					#region case "ShowToolTips"
					case "ShowToolTips":
					
						this.showToolTips = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.showToolTips );
						break;
					#endregion // case "ShowToolTips"

					#region case TagSerializationName
					// The Tag entry uses the base class's name constant and is restored through
					// the base class, not through a field of this class.
					case TagSerializationName:
					
						this.DeserializeTag( entry );
						break;
					#endregion // case TagSerializationName

					#region case "UseMnemonics"
					case "UseMnemonics":
					
						this.useMnemonics = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), this.useMnemonics );
						break;
					#endregion // case "UseMnemonics"
				}
			}

			// If the EditorComponentName property was not serialized, then upgrade
			// the EditorControlName to the EditorComponentName.
			//
			if ( null == this.editorComponentName || this.editorComponentName.Length == 0 )
			{
				this.editorComponentName = this.editorControlName;
				this.editorControlName = null;
			}
		}

		/// <summary>
		/// Serializes settings object. 
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SecurityPermission( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Each property is written only when it differs from its default, which keeps the
			// stream small. The deserialization constructor falls back to the defaults for any
			// entry that is absent.
			if ( this.ShouldSerializeAllowEdit( ) )
				Utils.SerializeProperty( info, "AllowEdit", this.allowEdit );

			if ( this.ShouldSerializeHotTracking( ) )
				Utils.SerializeProperty( info, "HotTracking", this.hotTracking );

			if ( this.ShouldSerializeMaxLines( ) )
				Utils.SerializeProperty( info, "MaxLines", this.maxLines );

			if ( this.ShouldSerializeShowToolTips( ) )
				Utils.SerializeProperty( info, "ShowToolTips", this.showToolTips );

			if ( this.ShouldSerializeShowInkButton( ) )
				Utils.SerializeProperty( info, "ShowInkButton", this.showInkButton );

			// Serialize the components by name so the components
			// come along with the forms in resources.
			// 
			if ( this.ShouldSerializeEditorControl( ) )
				Utils.SerializeProperty( info, "EditorControlName", this.EditorControl.Name );
			else if ( null != this.editorControlName && this.editorControlName.Length > 0 )
				Utils.SerializeProperty( info, "EditorControlName", this.editorControlName );

			// Reading EditorComponent rather than the field can resolve a pending name first. A
			// Control's Name is preferred over INamedComponent.Name. An unresolved name is written
			// as it stands, so it survives a save and reload.
			Component editorComp = this.EditorComponent;
			INamedComponent editorCompINamed = editorComp as INamedComponent;
			Control editorCompCtl = editorComp as Control;
			if ( null != editorCompCtl )
				Utils.SerializeProperty( info, "EditorComponentName", editorCompCtl.Name );
			else if ( null != editorCompINamed )
				Utils.SerializeProperty( info, "EditorComponentName", editorCompINamed.Name );
			else if ( null != this.editorComponentName )
			{
                Utils.SerializeProperty(info, "EditorComponentName", this.editorComponentName);
			}
				
			this.SerializeTag( info );

			if ( this.ShouldSerializeUseMnemonics( ) )
				Utils.SerializeProperty( info, "UseMnemonics", this.useMnemonics );
		}
		#endregion //Constructor
        
        #region Properties
        /// <summary>
        /// Determines if the item can be edited.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// AllowEdit allows controls the default result of the items BeginEdit. By default (when the <b>AllowEdit</b> property is set to DefaultableBoolean.Default) the item can be edited if it has an associated editor; otherwise, it can be edited in the <b>BeforeStartEditMode</b> event.
        /// </p>
        /// </remarks>		
		public DefaultableBoolean AllowEdit
		{
			get
			{
				return this.allowEdit;
			}

			set
			{
				this.VerifyCanBeModified(); 

				if ( value != this.allowEdit ) 
				{ 
					this.allowEdit = value; 

					this.NotifyPropChange( PropertyIds.AllowEdit ); 
				}
			}
		}

		/// <summary>
		/// The control that owns this object.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public UltraExplorerBar ExplorerBar
		{
			// Settings can be owned by the explorer bar, a group or an item. An item that is not
			// in a group yields null, as does any other owner. Callers such as EditorComponent and
			// ForceSerialization check for null.
			get
			{
				// Handle settings attached to the explorer bar, group and item
				// objects.
				//
				if ( this.owner is UltraExplorerBar )
					return this.owner as UltraExplorerBar;

				if ( this.owner is UltraExplorerBarGroup )
				{
					UltraExplorerBarGroup group = this.owner as UltraExplorerBarGroup;
					return group.ExplorerBar;
				}

				if ( this.owner is UltraExplorerBarItem )
				{
					UltraExplorerBarItem item = this.owner as UltraExplorerBarItem;
					if ( null != item.Group )
						return item.Group.ExplorerBar;
				}

				return null;
			}
		}

		/// <summary>
		/// Returns or sets the editor component to use for this item. 
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public EmbeddableEditorBase Editor
		{
			get
			{
				return this.embeddableEditor;
			}
			set
			{
				// A notification is raised only when the reference changes.
				if ( value != this.embeddableEditor )
				{
					this.embeddableEditor = value;
					this.NotifyPropChange( PropertyIds.Editor );
				}
			}
		}

		/// <summary>
		/// Returns or sets the control that will be used for this item. 
		/// </summary>
		/// <remarks>
		/// <p class="body">This property has been maintained for backward compatibility. You should use the EditorComponent property instead since that will allow non-WinForm editors to be used as well.</p>
		/// <seealso cref="EditorComponent"/>
		/// </remarks>
        [Obsolete( "This property has been deprecated; use the EditorComponent property instead.", false )]
		[TypeConverter( typeof( EmbeddableEditorBase.EmbeddableEditorControlConverter ) )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public Control EditorControl
		{
			get
			{
				// This is a view of EditorComponent, so a component that is not a Control reads
				// back as null here, even though an editor is set.
				return this.EditorComponent as Control;
			}

			set
			{
				// Assigning a Control goes through the EditorComponent checks, so the same
				// read-only check and type check apply.
				this.EditorComponent = value;
			}
		}

		#region ForceSerialization
		/// <summary>
		/// indicates if settings object should be serialized (during InitializeComponent).
		/// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue( false )]
		[SuppressMessage("Microsoft.Design", "CA1044:PropertiesShouldNotBeWriteOnly", Justification = "We use the 'Save' method to access this value rather than through the UI or code")]
		public bool ForceSerialization
		{
			get
			{
                // This applies only in design mode and only to the explorer bar's shared
                // GroupSettings or ItemSettings on an inherited form. It returns true exactly when
                // no other property would be written, so the settings object is still emitted.
                if (null != this.ExplorerBar && this.ExplorerBar.IsDesignMode &&
                      (this == this.ExplorerBar.GroupSettings ||
                        this == this.ExplorerBar.ItemSettings))
                {
                    InheritanceAttribute ih = Utilities.GetInheritanceAttribute(this.ExplorerBar);

                    if (ih != null && ih.InheritanceLevel == InheritanceLevel.Inherited)
                        return !this.ShouldSerialize();
                }


				return false;
			}

			// Sets are discarded because the getter computes the value every time.
			set
			{
				// Just ignore any sets made to this dummy property.
				//
			}
		}
        #endregion //ForceSerialization
        
        #region HotTracking
        /// <summary>
        /// Determines whether item should provide feedback about the mouse pointer position.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// HotTracking causes the items and the item captions to change color as the mouse pointer passes over them. 
        /// </p>
        /// <p class="body">
        /// When this property is set to DefaultableBoolean.Default, it uses the <b>HotTracking</b> on the owning UltraExplorerBar.
        /// </p>
        /// </remarks>		
		public DefaultableBoolean HotTracking
		{
			get
			{
				return this.hotTracking;
			}

			set
			{
				this.VerifyCanBeModified(); 

				if ( value != this.hotTracking ) 
				{ 
					this.hotTracking = value; 

					this.NotifyPropChange( PropertyIds.HotTracking ); 
				}
			}
		}
		#endregion //HotTracking

        #region MaxLines
        /// <summary>
        /// Determines the number of text lines in item caption.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The <b>MaxLines</b> property determines the maximum number of lines of text that the caption of the item can display. The default (when the <b>MaxLines</b> property is set to 0) is to use the <b>MaxLines</b> property on the owning UltraExplorerBar.
        /// </p>
        /// </remarks>
		public int MaxLines
		{
			get
			{
				return this.maxLines;
			}

			set
			{
				this.VerifyCanBeModified(); 

				if ( value != this.maxLines ) 
				{ 
					this.maxLines = value; 

					this.NotifyPropChange( PropertyIds.MaxLines ); 
				}
			}
		}
        #endregion //MaxLines
        
        #region ShowToolTips
        /// <summary>
        /// Determines whether popup long text showing on mouse-hover.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// If <b>ShowToolTips</b> is DefaultableBoolean.True and a caption is too long to fit on item's owner item then the item's full caption will be displayed in a tool tip.
        /// </p>
        /// <p class="body">
        /// DefaultableBoolean.Default defaults to the ShowToolTips property of the owning group or if that's also Default, then to the owning explorer bar.
        /// </p>
        /// </remarks>
		public DefaultableBoolean ShowToolTips
		{
			get
			{
				return this.showToolTips;
			}

			set
			{
				this.VerifyCanBeModified(); 

				if ( value != this.showToolTips ) 
				{ 
					this.showToolTips = value; 

					this.NotifyPropChange( PropertyIds.ShowToolTips ); 
				}
			}
		}
        #endregion //ShowToolTips
        
        #region UseMnemonics
        /// <summary>
        /// Determines whether the ampersand serves as a shortcut indicator that can be used to activate the items.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// When <b>UseMnemonics</b> is DefaultableBoolean.True, then if an item's caption contains a mnemonic, which is a character that appears in the caption, within a '&amp;' (Ampersand) combination, then when the user presses either the Alt button and the mnemonic character, or the mnemonic character and the Alt button, the UltraWinExplorerbar will give the focus to that item and set that item as activated. An activation means that either the item's embedded control receives the focus, or the <b>Click</b> event is fired on the item, or if the item also doesn't have a <b>Click</b> event handler defined, then the <b>ItemClicked</b> event is fired on the owning group. The UltraWinExplorerbar determines the character to use as the shortcut for an item based on the '&amp;' (Ampersand) character in the item's caption. The '&amp;' character itself does not show in the item's caption. The character that follows the '&amp;' character will be the shortcut for that item.
        /// </p>
        /// <p class="body">
        /// The <b>UseMnemonics</b> property allows you to set whether using ampersand (&amp;) to designate a shortcut is enabled which is the default behavior. Set the <b>UseMnemonics</b> property to False to have the explorer bar display caption strings exactly as they are. When you set the <b>UseMnemonics</b> property is set to False, the ampersand (&amp;) is displayed, but the character following the ampersand is no longer specially formatted to designate a shortcut.
        /// </p>
        /// </remarks>		
		public DefaultableBoolean UseMnemonics
		{
			get
			{
				return this.useMnemonics;
			}

			set
			{
				this.VerifyCanBeModified(); 

				if ( value != this.useMnemonics ) 
				{ 
					this.useMnemonics = value; 

					this.NotifyPropChange( PropertyIds.UseMnemonics ); 
				}
			}
		}
		#endregion //UseMnemonics

		#endregion //Properties

		#region Methods

			#region Public Methods
			/// <summary>
			/// Method for serialization. Method returns true if any properties are set.
			/// </summary>
			/// <returns>True if any properties are not set, false otherwise.</returns>
			public virtual bool ShouldSerialize()
			{
				// This is true if any single property differs from its default. The || operator
				// stops at the first such property.
				return this.ShouldSerializeAllowEdit()
                    || this.ShouldSerializeEditor()
					|| this.ShouldSerializeEditorControl()
					|| this.ShouldSerializeEditorComponent()
					|| this.ShouldSerializeHotTracking()
					|| this.ShouldSerializeMaxLines()
					|| this.ShouldSerializeShowToolTips()
					|| this.ShouldSerializeTag()
					|| this.ShouldSerializeUseMnemonics()
					|| this.ShouldSerializeShowInkButton();
			}

			/// <summary>
			/// Indicates if the AllowEdit property should be persisted
			/// </summary>
			/// <returns>True if the property is not set to its default value</returns>
			public bool ShouldSerializeAllowEdit()
			{
				return this.allowEdit != DefaultableBoolean.Default;
			}

            /// <summary>
            /// Returns whether the property should be serialized
            /// </summary>
            /// <returns></returns>
            public bool ShouldSerializeEditor()
            {
                return this.embeddableEditor != null;
            }

			/// <summary>
			/// Indicates if the EditorControl property should be persisted
			/// </summary>
			/// <returns>True if the property is not set to its default value</returns>
			public bool ShouldSerializeEditorControl()
			{
				return null != this.editorControl;
			}

			/// <summary>
			/// Indicates if the HotTracking property should be persisted
			/// </summary>
			/// <returns>True if the property is not set to its default value</returns>
			public bool ShouldSerializeHotTracking()
			{
				return this.hotTracking != DefaultableBoolean.Default;
			}

			/// <summary>
			/// Indicates if the MaxLines property should be persisted
			/// </summary>
			/// <returns>True if the property is not set to its default value</returns>
			public bool ShouldSerializeMaxLines()
			{
				// Zero means the owning explorer bar's MaxLines is used, so only non-zero values
				// are persisted.
				return this.maxLines != 0;			
			}

			/// <summary>
			/// Indicates if the ShowToolTips property should be persisted
			/// </summary>
			/// <returns>True if the property is not set to its default value</returns>
			public bool ShouldSerializeShowToolTips()
			{
				return this.showToolTips != DefaultableBoolean.Default;
			}

			/// <summary>
			/// Indicates if the UseMnemonics property should be persisted
			/// </summary>
			/// <returns>True if the property is not set to its default value</returns>
			public bool ShouldSerializeUseMnemonics()
			{
				return this.useMnemonics != DefaultableBoolean.Default;
			}

			/// <summary>
			/// Resets all of the properties of this object to their default values.
			/// </summary>
			[EditorBrowsable(EditorBrowsableState.Always)]
			public virtual void Reset( )
			{
				this.ResetAllowEdit();
				// Each reset goes through its property setter, so the owner's read-only check runs
				// and a change notification is raised only for values that differ from the
				// default.
				this.ResetEditor();
				this.ResetEditorControl();
				this.ResetEditorComponent();
				this.ResetHotTracking();
				this.ResetMaxLines();
				this.ResetShowToolTips();
				this.ResetTag();
				this.ResetUseMnemonics();
			}

            #region ResetAllowEdit
            /// <summary>
            /// Resets the AllowEdit property to its default value of DefaultableBoolean.Default
            /// </summary>
            [EditorBrowsable( EditorBrowsableState.Advanced )]
            public void ResetAllowEdit( )
            {
                this.AllowEdit = DefaultableBoolean.Default;
            }
            #endregion //ResetAllowEdit

            #region ResetEditor
            /// <summary>
            /// Resets the Editor property to its default value of null
            /// </summary>
            [EditorBrowsable( System.ComponentModel.EditorBrowsableState.Advanced )]
            public void ResetEditor()
            {
                this.Editor = null;
            }
            #endregion //ResetEditor           
            
            #region ResetEditorControl
            /// <summary>
            /// Resets the EditorControl property to its default value of null
            /// </summary>
            [EditorBrowsable( EditorBrowsableState.Advanced )]
            public void ResetEditorControl( )
            {
                this.EditorControl = null;
            }
            #endregion //ResetEditorControl

            #region ResetHotTracking
            /// <summary>
            /// Resets the HotTracking property to its default value of DefaultableBoolean.Default
            /// </summary>
            [EditorBrowsable( EditorBrowsableState.Advanced )]
            public void ResetHotTracking( )
            {
                this.HotTracking = DefaultableBoolean.Default;
            }
            #endregion //ResetHotTracking

            #region ResetMaxLines
            /// <summary>
            /// Resets the MaxLines property to its default value of 0
            /// </summary>
            [EditorBrowsable( EditorBrowsableState.Advanced )]
            public void ResetMaxLines()
            {
                this.MaxLines = 0;
            }
            #endregion //ResetMaxLines

            #region ResetShowToolTips
            /// <summary>
            /// Resets the ShowToolTips property to its default value of DefaultableBoolean.Default
            /// </summary>
            [EditorBrowsable( EditorBrowsableState.Advanced )]
            public void ResetShowToolTips( )
            {
                this.ShowToolTips = DefaultableBoolean.Default;
            }
            #endregion //ResetShowToolTips

            #region ResetUseMnemonics
            /// <summary>
            /// Resets the UseMnemonics property to its default value of DefaultableBoolean.Default
            /// </summary>
            [EditorBrowsable( System.ComponentModel.EditorBrowsableState.Advanced )]
            public void ResetUseMnemonics()
            {
                this.UseMnemonics = DefaultableBoolean.Default;
            }
            #endregion //ResetUseMnemonics

		    #endregion //Public Methods

			#region Protected Methods

			#region Initialize
			/// <summary>
			/// Called by the owning control when it initializes this group object.
			/// </summary>
			protected internal virtual void Initialize( Object owner )
			{
				// This replaces the owner set by the constructor. Owners set after deserialization
				// arrive through this method.
				this.owner = owner;
			}
			#endregion Initialize

			#region InitializeFrom
			/// <summary>
			/// Initializes the from.
			/// </summary>
			/// <param name="sourceSettingsBase">The source settings base.</param>
			protected internal virtual void InitializeFrom( UltraExplorerBarSettingsBase sourceSettingsBase )
			{			
				// Fields are copied directly, bypassing the setters, so no read-only check or
				// change notification happens. Editor and component references are shared with the
				// source, not cloned.
				this.allowEdit = sourceSettingsBase.allowEdit;
                this.embeddableEditor = sourceSettingsBase.embeddableEditor;
				this.editorControl = sourceSettingsBase.editorControl;
				// Initialize the EditorComponent and EditorComponentName properties.
				// 
				this.editorComponent = sourceSettingsBase.editorComponent;
				this.editorComponentName = sourceSettingsBase.editorComponentName;
				this.hotTracking = sourceSettingsBase.hotTracking;
				this.maxLines = sourceSettingsBase.maxLines;
				this.showToolTips = sourceSettingsBase.showToolTips;
				this.showInkButton = sourceSettingsBase.showInkButton;
				this.useMnemonics = sourceSettingsBase.useMnemonics;
			}
			#endregion InitializeFrom

			#region Owner
			/// <summary>
			/// Object that contains this settings object.
			/// </summary>
			protected internal Object Owner
			{
				get
				{
					return this.owner;
				}
			} 
			#endregion Owner

			#region VerifyCanBeModified
			/// <summary>
			/// This method will check the ReadOnly property of the owner.
			/// </summary>
			protected internal void VerifyCanBeModified( )
			{
				// Only group and item owners enforce a read-only check. An explorer-bar owner, a
				// null owner or any other owner allows every change.
				if ( this.Owner is UltraExplorerBarGroup ) 
					( this.Owner as UltraExplorerBarGroup ).VerifyCanBeModified( );
				else if ( this.Owner is UltraExplorerBarItem )
					( this.Owner as UltraExplorerBarItem ).VerifyCanBeModified( );
			}
			#endregion VerifyCanBeModified

			#endregion Protected Methods

        #region Editor Component Changes

        /// <summary>
        /// Returns or sets the owning component that determines how the embedded control will be painted and what functions it has.  Null if the item doesn't have an embedded editor.
        /// </summary>
        /// <remarks>
        /// <p class="body">The component must implement <see cref="Infragistics.Win.IProvidesEmbeddableEditor"/> interface.</p>
        /// </remarks>
        [TypeConverter( typeof( EmbeddableEditorBase.EmbeddableEditorComponentConverter ) )]
        public Component EditorComponent
        {			
			get
			{
				// Find the component with the specified name.
				//
				if ( null == this.editorComponent 
					 && null != this.editorComponentName 
					 && null != this.ExplorerBar
					 && ! this.ExplorerBar.IsInitializing
					 && ! this.ExplorerBar.Disposing
					 && ! this.ExplorerBar.IsDisposed )
				{
					try
					{
						// If the assert fails with a SecurityException, the name is not cleared,
						// so the lookup is tried again on the next read.
						UIPermission perm = new UIPermission (UIPermissionWindow.AllWindows);
						if ( Utilities.CanAssert )
							perm.Assert();
						// The lookup runs only while the owning explorer bar is fully initialized
						// and not disposing, because the form's component tree may not be complete
						// earlier. Until then the name stays pending and the getter returns null.
						Component component = Utilities.FindContainedComponentByName( 
							this.ExplorerBar.FindForm( ),
							this.editorComponentName );
						if ( component is IProvidesEmbeddableEditor )
							this.editorComponent = component;

						// The pending name is cleared after one lookup, even when nothing is found
						// or the component found lacks IProvidesEmbeddableEditor. A failed lookup
						// is therefore never repeated, and the getter keeps returning null.
						this.editorComponentName = null;
					}
					catch (SecurityException) 
					{
						// Ignore since we tried to assert but we don't have the 
						// required permission.
					}
				}

				return this.editorComponent; 
			}
			set
			{
				this.VerifyCanBeModified( );

                if ( value != this.editorComponent )
                {
					// The name is computed before the type check only so the exception message can
					// name the component. A component with neither a Control name nor
					// INamedComponent is reported with an empty string.
					string name = value is Control
						? ( (Control)value ).Name
						: value is INamedComponent ? ( (INamedComponent)value ).Name : string.Empty;

                    // Null is accepted here and clears the editor. Any other value must provide an
                    // embeddable editor, or nothing is changed.
                    if ( value != null && !( value is IProvidesEmbeddableEditor ) )
                        throw new ArgumentException( 
							Shared.SR.GetString("LER_Exception_EditorComponent", name) );

                    this.editorComponent = value;	
					
					// Clearing the pending name stops a later lazy lookup in the getter from
					// replacing a component that was assigned directly.
					this.editorComponentName = null;

                    this.NotifyPropChange( PropertyIds.EditorComponent );
                }
			}
		}

		/// <summary>
		/// Resets the EditorComponent property to its default value of null.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetEditorComponent( )
		{
			this.EditorComponent = null;
		}
		
		/// <summary>
		/// Returns true if the EditorComponent property should be persisted.
		/// </summary>
		public bool ShouldSerializeEditorComponent( )
		{
			return null != this.editorComponent;
		}
        #endregion

        /// <summary>
        /// A mechanism for storing information about an item without having to create a derived class. Can be bound at design-time.
        /// </summary>
        public override object Tag
        {
            get
            {
                return base.Tag;
            }
            set
            {
                // The owner's read-only check runs before the base class stores the value.
                this.VerifyCanBeModified( );

                base.Tag = value;
            }
        }

		#endregion Methods
    }

    #endregion //UltraExplorerBarSettingsBase
}
