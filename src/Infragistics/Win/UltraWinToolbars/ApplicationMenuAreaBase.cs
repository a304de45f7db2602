using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinToolbars
{
	#region ApplicationMenuAreaBase Class

	/// <summary>
	/// Class which specifies the area where a list of tags and menu items appear in the application menu
	/// </summary>
	[Serializable]
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public abstract class ApplicationMenuAreaBase : SubObjectBase,
		IToolsCollectionOwner, ISerializable, IDeserializationCallback
	{
		#region Members

		/// <summary>
		/// Content area of the application menu with its own tools, width limits and settings; it
		/// can be saved through ISerializable and restored through the deserialization constructor.
		/// </summary>
		private ApplicationMenuBase fileMenu;
		private int maxWidth;
		private int minWidth;
		private ApplicationMenuAreaSettings settings;
		private ToolsCollection tools;
		private ApplicationMenuAreaSettingsResolved settingsResolved;

		private AccessibleObject accessibilityObject;

		private NonInheritedTools nonInheritedTools;

		/// <summary>
		/// Zero means "not set" for both widths; the Resolved properties then fall back to the
		/// defaults.
		/// </summary>
		private const int DEFAULT_MAXWIDTH = 0;
		private const int DEFAULT_MINWIDTH = 0;

		#endregion // Members

		#region Constructor

		internal ApplicationMenuAreaBase(ApplicationMenuBase fileMenu )
		{
			this.fileMenu = fileMenu;
		}
            
		/// <summary>
		/// Constructor used during deserialization to setup a new instance using the serialized state passed in.
		/// </summary>
		/// <param name="info">Serialization information</param>
		/// <param name="context">Streaming context</param>
		protected ApplicationMenuAreaBase( SerializationInfo info, StreamingContext context ) 
		{
			// Entries are read by name, so their order does not matter, unknown names are skipped,
			// and missing ones keep their default of zero or null.
			SerializationInfoEnumerator enumerator = info.GetEnumerator( );

			while ( enumerator.MoveNext( ) )
			{
				SerializationEntry entry = enumerator.Current;

				switch ( entry.Name )
				{
					case "MaxWidth":
						this.maxWidth = (int)Utils.DeserializeProperty( entry, typeof( int ), this.maxWidth );
						break;

					case "MinWidth":
						this.minWidth = (int)Utils.DeserializeProperty( entry, typeof( int ), this.minWidth );
						break;

					case "Settings":
						// Handlers are not attached here; OnDeserialization attaches them once the
						// object graph is complete.
						this.settings = (ApplicationMenuAreaSettings)Utils.DeserializeProperty( entry, typeof( ApplicationMenuAreaSettings ), this.settings );						
						break;

					case "Tools":
						this.tools = (ToolsCollection)Utils.DeserializeProperty( entry, typeof( ToolsCollection ), this.tools );						
						break;

					case TagSerializationName:
						this.DeserializeTag( entry );
						break;
				}
			}
		}
		#endregion //Constructor

		#region Public Properties

		#region MaxWidth

		/// <summary>
		/// Gets/sets the maximum width of the application menu section in pixels.
		/// </summary>
		[LocalizedCategory( "LC_Behavior" )]
		[LocalizedDescription( "LD_ApplicationMenuArea_P_MaxWidth" )]
		public int MaxWidth
		{
			get
			{
				return this.maxWidth;
			}
			set
			{	
				// Setting the current value does nothing, not even the negative check or a change
				// notification.
				if ( this.maxWidth != value )
				{
					if ( value < 0 )
						throw new ArgumentOutOfRangeException( "value", value, SR.GetString( "ApplicationMenuArea_MaxWidthCannotBeNegative" ) );

					this.maxWidth = value;

					// If the minwidth is greater than the new width then set the minwidth
					// to the value of the new width
					if ( this.MinWidthResolved > this.MaxWidthResolved )
						this.MinWidth = value;

					this.NotifyPropChange( PropertyIds.MaxWidth );
				}
			}
		}

		/// <summary>
		/// Returns true if the MaxWidth property is set to a non-default value.
		/// </summary>
		protected bool ShouldSerializeMaxWidth()
		{
			return this.MaxWidth != DEFAULT_MAXWIDTH;
		}

		/// <summary>
		/// Resets the MaxWidth property back to its default value which is 0.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMaxWidth()
		{
			this.MaxWidth = DEFAULT_MAXWIDTH;
		}

		/// <summary>
		/// Returns the resolved MaxWidth, i.e. if the property is set to its default value of 0, it's resolved to the default maximum width.
		/// </summary>
		[Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int MaxWidthResolved
		{
			get
			{
				// An unset maximum becomes the screen working area width, or whatever a subclass
				// supplies as its default.
				if ( this.maxWidth == DEFAULT_MAXWIDTH )
					return this.DefaultMaxWidth;

				return this.maxWidth;
			}
		}

		#endregion // MaxWidth

		#region MinWidth

		/// <summary>
		/// Gets/sets the minimum width of the application menu section in pixels.
		/// </summary>
		[LocalizedCategory( "LC_Behavior" )]
		[LocalizedDescription( "LD_ApplicationMenuArea_P_MinWidth" )]
		public int MinWidth
		{
			get
			{
				return this.minWidth;
			}
			set
			{	
				if ( this.minWidth != value )
				{
					if ( value < 0 )
						throw new ArgumentOutOfRangeException( "value", value, SR.GetString( "ApplicationMenuArea_MinWidthCannotBeNegative" ) );
					
					this.minWidth = value;

					// If the maxwidth is less than the new width then set the maxwidth
					// to the value of the new width
					if ( this.MaxWidthResolved < this.MinWidthResolved )
						this.MaxWidth = value;
				
					this.NotifyPropChange( PropertyIds.MinWidth );
				}
			}
		}

		/// <summary>
		/// Returns true if the MinWidth property is set to a non-default value
		/// </summary>
		protected bool ShouldSerializeMinWidth()
		{
			return this.MinWidth != DEFAULT_MINWIDTH;
		}

		/// <summary>
		/// Resets the MinWidth property back to its default value which is 0.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetMinWidth()
		{
			this.MinWidth = DEFAULT_MINWIDTH;
		}

		/// <summary>
		/// Returns the resolved MinWidth, i.e. if the property is set to its default value of 0, it's resolved to the default minimum width.
		/// </summary>
		[Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int MinWidthResolved
		{
			get
			{
				if ( this.minWidth == DEFAULT_MINWIDTH )
					return this.DefaultMinWidth;

				return this.minWidth;
			}
		}

		#endregion // MinWidth

		#region NonInheritedTools

		/// <summary>
		/// Returns the ToolsCollection instance that just the tools added to this instance and not the tools from parent instances.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property returns the tools owned by this instance only and not the tools owned by the parent UltraToolbarsManager. The contents of this collection are read-only.</para>
		/// </remarks>
		[Browsable( false ),
		EditorBrowsable( EditorBrowsableState.Never ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public NonInheritedTools NonInheritedTools
		{
			get
			{
				// Created once and wraps Tools, which is created here too if it was not yet.
				if ( null == this.nonInheritedTools )
					this.nonInheritedTools = new NonInheritedTools( this.Tools );

				return this.nonInheritedTools;
			}
		}

		/// <summary>
		/// Returns true if the NonInheritedTools property is set to a non-default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected bool ShouldSerializeNonInheritedTools()
		{
			// Saved only when this area holds tools of its own.
			return this.ShouldSerializeTools( ) && this.NonInheritedTools.Count > 0;
		}

		/// <summary>
		/// Resets the NonInheritedTools property back to its default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetNonInheritedTools()
		{
			this.NonInheritedTools.Clear( );
		}

		#endregion // NonInheritedTools

		#region Settings

		/// <summary>
		/// Returns the settings associated with this instance of the applicationmenu sub area.
		/// </summary>
		[
		DesignerSerializationVisibility( DesignerSerializationVisibility.Content ),
		LocalizedCategory( "LC_Appearance" ),
		LocalizedDescription( "LD_ApplicationMenuArea_P_Settings" )
		]
		public ApplicationMenuAreaSettings Settings
		{
			get
			{
				// Created on first access and hooked so its changes are reported as a Settings
				// change of this area.
				if ( this.settings == null )
				{
					this.settings = new ApplicationMenuAreaSettings( this );
					this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				return this.settings;
			}
		}

		/// <summary>
		/// Returns true if settings has been instantiated.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasSettings
		{
			get
			{
				return this.settings != null;
			}
		}

		/// <summary>
		/// Determines if the <see cref="Settings"/> 
		/// property needs to be persisted.
		/// </summary>
		public bool ShouldSerializeSettings()
		{
			// Reads the field, so asking never creates a settings object.
			return null != this.settings && this.settings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the <see cref="Settings"/> 
		/// property to its default value.
		/// </summary>
		public void ResetSettings()
		{
			if ( null != this.settings )
				this.settings.Reset();
		}

		#endregion // Settings

		#region SettingsResolved

		/// <summary>
		/// Returns a resolved settings object that has all of its properties resolved.
		/// </summary>
		/// <remarks>
		/// <para class="body">SettingsResolved property goes through the hierarchy of related objects and tries to resolve all of the properties. This provides a convenient way to determine actual property values without querying so many different objects as some of the values might come from the UltraToolbarsManager object which is indirectly if not directly related to this ApplicationMenu object it is respective of. Therefore the resolved settings object is very useful in determining effective values.</para>
		/// </remarks>
		[Browsable( false ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ApplicationMenuAreaSettingsResolved SettingsResolved
		{
			get
			{
				if ( this.settingsResolved == null )
					this.settingsResolved = new ApplicationMenuAreaSettingsResolved( this );

				return this.settingsResolved;
			}
		}

		#endregion // SettingsResolved

		#region Tools
		#region Tools property
		
		/// <summary>
		/// Returns a ToolsCollection (which is a collection of tool components which includes buttons, menus etc.) added explicitly to this application menu.
		/// </summary>
		/// <remarks>
		/// <para class="body">In addition to the tools added to the this instance, applicationmenu will also inherit tools from the parent UltraToolbarsManager. In order to just get the collection of tools added to this object only, use the NonInheritedTools property.</para>
		/// </remarks>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[LocalizedCategory( "LC_Behavior" )]
		[LocalizedDescription( "LD_ApplicationMenuArea_P_Tools" )]
		public ToolsCollection Tools
		{
			get
			{
				// Created on first access and hooked so its changes are reported as a Tool change
				// of this area.
				if ( this.tools == null )
				{
					//create a tool collection
					this.tools = new ToolsCollection( this );
					this.tools.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.tools;
			}
		}

		internal bool HasTools
		{
			get
			{
				// Unlike Tools, this never creates the collection.
				return ( this.tools != null )
					&& ( this.tools.HasTools );
			}
		}

		/// <summary>
		/// Returns true if the Tools property is set to a non-default value.
		/// </summary>
		public bool ShouldSerializeTools()
		{
			return null != this.tools && this.tools.Count > 0;
		}

		/// <summary>
		/// Resets the Tools property back to its default value which is an empty collection of tools.
		/// </summary>
		public void ResetTools()
		{
			if ( this.tools != null )
			{
				this.tools.Clear();
			}
		}

		#endregion //Tools property
		#endregion

		#endregion //Public Properties

		#region Internal Properties

        #region BorderSides
        internal virtual Border3DSide BorderSides
        {
            get
            {
                return default( Border3DSide );
            }
        }
        #endregion //BorderSides

        #region BorderStyle
        internal virtual UIElementBorderStyle BorderStyle
        {
            get
            {
                return UIElementBorderStyle.None;
            }
        }
		#endregion //BorderStyle

		#region DefaultMaxWidth
		internal virtual int DefaultMaxWidth
		{
			get
			{
				// Default maximum is the width of the primary screen's working area.
				Rectangle workingArea = SystemInformation.WorkingArea;

				return workingArea.Width;
			}
		}
		#endregion //DefaultMaxWidth

		#region DefaultShowIconArea
		internal virtual bool DefaultShowIconArea
		{
			get
			{
				return true;
			}
		}
		#endregion //DefaultShowIconArea

		#region DisplayRect

		/// <summary>
		/// Returns the rect where this application menu area sub area is displayed.
		/// </summary>
		internal Rectangle DisplayRect
		{
			get
			{
				if ( null != this.UIElement )
				{
					return this.UIElement.Rect;
				}

				return Rectangle.Empty;
			}
		}

		#endregion // DisplayRect

		#region FileMenu
		internal ApplicationMenuBase FileMenu
		{
			get
			{
				return this.fileMenu;
			}
		}
		#endregion //FileMenu

		#region ToolbarsManager
		
		internal UltraToolbarsManager ToolbarsManager
		{
			get
			{
				// Returns the manager even while it is still initializing; the ribbon must be set.
				return this.fileMenu.Ribbon.ToolbarsManager;
			}
		}
		#endregion //ToolbarsManager

		#endregion

		#region Methods

		#region Public

		#region Reset
	
		/// <summary>
		/// Resets all the properties on which ShouldSerialize methods are exposed.
		/// </summary>
		public virtual void Reset()
		{
			// Each reset goes through its property setter, so change notifications fire for values
			// that change.
			this.ResetMaxWidth( );
			this.ResetMinWidth( );

			this.ResetSettings( );

            this.ResetTag();
			this.ResetTools();
		}
		#endregion //Reset

		#region ShouldSerialize    
	
		/// <summary>
		/// Determines whether any of the properties of the object need to be persisted
		/// </summary>
		public virtual bool ShouldSerialize()
		{
			if 
			(
				this.ShouldSerializeMaxWidth() || 
				this.ShouldSerializeMinWidth() || 

				this.ShouldSerializeSettings() ||

				this.ShouldSerializeTag() ||
				
				this.ShouldSerializeTools() 
			
			)
			{
				return true;
			}
			return false;
		}	
		#endregion //ShouldSerialize	
	
		#endregion //Public

		#region Internal

		#region CalculateRequiredSize
		internal Size CalculateRequiredSize()
		{
			bool clicking;
			Size metric;
			// Only the last out argument's size is kept, since the same variable receives all
			// four.
			this.FileMenu.MenuAgent.CalculateSizeRequiredForMenuItems( this.MenuItems, this.FirstItemIndex, out clicking, out metric, out metric, out metric, out metric );

			//	Make sure the width is within min/max constraints of the section
			if (metric.Width < this.MinWidthResolved)
				metric.Width = this.MinWidthResolved;
			if (metric.Width > this.MaxWidthResolved)
				metric.Width = this.MaxWidthResolved;

			// Borders are added after clamping, so the returned width may exceed MaxWidthResolved.
			// Example: content 180, min 200, borders 1 and 1 gives 202.
			UIElementBorderWidths borderWidths = this.ToolbarsManager.CalculateBorderWidths( this.BorderStyle, this.BorderSides );

			metric.Width += (borderWidths.Right + borderWidths.Left);
			metric.Height += (borderWidths.Top + borderWidths.Bottom);

			return metric;
		}
		#endregion //CalculateWidthRequired	

		#region ContainsElement
		internal bool ContainsElement(UIElement element)
		{
			// Walks the parent chain from element up; false when this area has no UI element.
			if (null == this.UIElement)
				return false;

			while (element != null)
			{
				if (element == this.UIElement)
					return true;

				element = element.Parent;
			}

			return false;
		}
		#endregion //ContainsElement

		#region DisconnectMergedItems

		internal void DisconnectMergedItems() 
		{
			if ( this.HasTools )
				this.Tools.DisconnectMergedTools();
		}

		#endregion // DisconnectMergedItems

		#region GetToolsThatMatchMnemonic
		internal void GetToolsThatMatchMnemonic(char charCode, List<IProcessMnemonic> toolsForThisMnemonic) 
		{
			MenuItemsCollection menuItems = this.MenuItems;

			foreach ( MenuItemBase tool in menuItems )
			{
				if ( tool.IsMnemonic( charCode) )
					toolsForThisMnemonic.Add( tool );
			}
		}
				
		#endregion //GetToolsThatMatchMnemonic

		#region HookupTools
		internal void HookupTools()
		{
			this.Tools.HookUpTools();		
		}
				
		#endregion //HookupTools

        #region Initialize
		internal void Initialize(ApplicationMenuBase fileMenu)
		{
			this.fileMenu = fileMenu;

			if ( null != this.settings	)
				this.settings.Initialize( this );

			if ( null != this.tools )
				this.tools.Initialize( this );
		}
        #endregion //Initialize

        #region MergeMdiChild
		internal void MergeMdiChild(ApplicationMenuAreaBase childApplicationMenuArea)
		{
			// Merges when either side has tools; this may create this area's Tools collection.
			if ( this.HasTools || childApplicationMenuArea.HasTools )
				this.Tools.MergeMdiChildTools(childApplicationMenuArea.Tools);
		}
        #endregion //MergeMdiChild

			#endregion // Internal

		#region Protected

		#region GetObjectData
		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		[SuppressMessage("Microsoft.Naming", "CA1725:ParameterNamesShouldMatchBaseDeclaration", MessageId="0#")]
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Only values that differ from the defaults are written; the deserialization
			// constructor treats absent entries as defaults.
			if ( this.ShouldSerializeMaxWidth() )
				Utils.SerializeProperty( info, "MaxWidth", this.maxWidth );

			if ( this.ShouldSerializeMinWidth() )
				Utils.SerializeProperty( info, "MinWidth", this.minWidth );

			if ( this.ShouldSerializeSettings() )
				Utils.SerializeProperty( info, "Settings", this.settings );

			if ( this.ShouldSerializeTools() )
				Utils.SerializeProperty( info, "Tools", this.tools );
			
			this.SerializeTag( info );
		}
		#endregion //GetObjectData	
	
		#region ToolAdded
		protected virtual void OnToolAddedToCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
		{
		}
		#endregion //ToolAdded

		#region ToolRemoved
		protected virtual void OnToolRemovedFromCollection(ToolBase tool, ToolsCollectionBase toolsCollection)
		{
		}
		#endregion //ToolRemoved

		#region OnDispose

		/// <summary>
		/// Handlers are removed before disposing the children so their disposal raises no change
		/// notifications on this area.
		/// </summary>
		protected override void OnDispose()
		{
			if ( null != this.settings )
			{
				this.settings.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.settings.Dispose( );
			}

			if ( null != this.tools )
			{
				this.tools.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.tools.Dispose( );
			}

			base.OnDispose();
		}
		#endregion // OnDispose

		#region OnSubObjectPropChanged
		
		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			PropertyIds propId;

			// Changes from any other source are passed on with an id of -1.
			if ( propChange.Source == this.settings )
				propId = PropertyIds.Settings;
			else if ( propChange.Source == this.tools )
				propId = PropertyIds.Tool;
			else
				propId = (PropertyIds)(-1);

			this.NotifyPropChange( propId, propChange );
		}
		#endregion //OnSubObjectPropChanged

		#region ToString
		
		public override string ToString()
		{
			return String.Empty;
		}

		#endregion // ToString

		#endregion Protected

		#endregion //Methods

		#region IToolsCollectionOwner Implementation

		UltraToolbarsManager IToolsCollectionOwner.ToolbarsManager
		{ 
			get
			{
				return this.ToolbarsManager;
			}
		}

		object IToolsCollectionOwner.Object
		{
			get
			{
				return this;
			}
		}


		#region CollectionIsReadOnly
		bool IToolsCollectionOwner.CollectionIsReadOnly( ToolsCollectionBase toolsCollection )
		{
			return false;
		}
		#endregion //CollectionIsReadOnly

		#region AllowDuplicateKeysInCollection
		/// <summary>
		/// The same tool key may appear more than once in an area, but never an empty key.
		/// </summary>
		AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection( ToolsCollectionBase toolsCollection )
		{
			return AllowDuplicates.Always;
		}
		#endregion //AllowDuplicateKeysInCollection

		#region AllowEmptyKeysInCollection
		bool IToolsCollectionOwner.AllowEmptyKeysInCollection( ToolsCollectionBase toolsCollection )
		{
			return false;
		}
		#endregion //AllowEmptyKeysInCollection

		#region CloneToolsWhenAddedToCollection
		/// <summary>
		/// Added tools are cloned, so each area keeps its own tool instances.
		/// </summary>
		bool IToolsCollectionOwner.CloneToolsWhenAddedToCollection( ToolsCollectionBase toolsCollection )
		{
			return true;
		}
		#endregion //CloneToolsWhenAddedToCollection

		#region OnToolAddedToCollection
		void IToolsCollectionOwner.OnToolAddedToCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			this.OnToolAddedToCollection( tool, toolsCollection );
		}
		#endregion //OnToolAddedToCollection

		#region OnBeforeToolRemovedFromCollection
		void IToolsCollectionOwner.OnBeforeToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
		}
		#endregion //OnBeforeToolRemovedFromCollection

		#region OnToolRemovedFromCollection
		void IToolsCollectionOwner.OnToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			this.OnToolRemovedFromCollection( tool, toolsCollection );
		}
		#endregion //OnToolRemovedFromCollection

		#region CanAddTool
		bool IToolsCollectionOwner.CanAddTool( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			return null != tool;
		}
		#endregion // CanAddTool

		#endregion // IToolsCollectionOwner Implementation

		#region IDeserializationCallback Implementation

		/// <summary>
		/// Handlers for objects read by the deserialization constructor are attached here, once
		/// deserialization finishes.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( object sender )
		{
			if ( null != this.settings )
				this.settings.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			if ( null != this.tools )
				this.tools.SubObjectPropChanged += this.SubObjectPropChangeHandler;
		}

		#endregion //IDeserializationCallback Implementation
		
		#region ISerializable Implementation

		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData( info, context );
		}
			
		#endregion //ISerializable Implementation
		
		#region AccessibilityObject
		/// <summary>
		/// Gets the accessibility object for this element.
		/// </summary>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Advanced ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public AccessibleObject AccessibilityObject 
		{
			get
			{
				if ( null == this.accessibilityObject )
				{
					// Created once by the manager and cached for the life of this area.
					this.accessibilityObject = this.FileMenu.Ribbon.ToolbarsManager.CreateAccessibilityInstance( this );
				}

				return this.accessibilityObject;
			}
		}

		/// <summary>
		/// Abstract class that defines the class for the object that is used for accessibility in the application menu.
		/// </summary>
		public abstract class ApplicationMenuAreaAccessibleObject : AccessibleObjectWrapper
		{
		
			/// <summary>
			/// Screen-reader view of a menu area, with the area's tools as its children.
			/// </summary>
			private ApplicationMenuArea	applicationMenuArea;

			#region Constructors
			/// <summary>
			/// Initializes a new instance of the ApplicationMenuAreaAccessibleObject.
			/// </summary>
			/// <param name="applicationMenuArea">Sets the current Application menu Area</param>
			public ApplicationMenuAreaAccessibleObject(ApplicationMenuArea applicationMenuArea )
			{
				this.applicationMenuArea = applicationMenuArea;
			}
			#endregion //Constructors

			#region Bounds

			/// <summary>
			/// Gets the bounding rectangle of the accessible object.
			/// </summary>
			public override Rectangle Bounds
			{
				get
				{
					Rectangle rect = Rectangle.Empty;

					MenuItemAreaUIElement menuItemAreaUIElement = this.MenuItemAreaUIElement;

					if ( menuItemAreaUIElement != null )
					{
						rect = menuItemAreaUIElement.Rect;
						// Element rectangles are relative to their control; accessibility bounds
						// must be in screen coordinates.
						rect = menuItemAreaUIElement.Control.RectangleToScreen( rect );
					}
					// If there is no menuareaUI element, fall back onto the application menu control itself
					else if ( this.ApplicationMenuControl != null )
						rect = this.ApplicationMenuControl.RectangleToScreen(rect);


					return rect;
				}
			}

			#endregion Bounds


			#region GetChild

			/// <summary>
			/// Gets the child object.
			/// </summary>
			/// <param name="index">The index of the child object to retrieve.</param>
			/// <returns>An AccessibleObject , or null if the object does not support that method or property. </returns>
			public override AccessibleObject GetChild(int index)
			{
				// Negative indexes are not checked here.
				if( index < this.ApplicationMenuArea.Tools.Count )
					return this.ApplicationMenuArea.Tools[index].AccessibilityObject;

				return null;
			}

			#endregion GetChild


			#region GetChildCount

			/// <summary>
			/// Retrieves the number of children belonging to an accessible object.</summary>
			/// <returns>The number of children belonging to an AccessibleObject, or -1 if the object does not support that method or property. </returns>
			public override int GetChildCount()
			{
				int count = 0;
				count = this.ApplicationMenuArea.Tools.Count;

				return count;
			}

			#endregion GetChildCount

			#region GetMarshallingControl

			/// <summary>
			/// Returns the control where control/invoke/begininvoke methods should be called
			/// when accessing properties and methods in the AccessibleObject.
			/// </summary>
			/// <returns>The control of the associated toolbar manager or null of it doesn't exist.</returns>
			protected override Control GetMarshallingControl()
			{
				UltraToolbarsManager toolbarsManager = this.applicationMenuArea.ToolbarsManager;
				if ( toolbarsManager == null )
					return null;

				return toolbarsManager.DockWithinContainer;
			}

			#endregion GetMarshallingControl


			#region Navigate

			/// <summary>
			/// Navigates to another object.
			/// </summary>
			/// <param name="navdir">One of the AccessibleNavigation values. </param>
			/// <returns>An AccessibleObject , or null if the object does not support that method or property. </returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				switch ( navdir )
				{
					case AccessibleNavigation.Down:
						// Down moves to the footer toolbar; this needs the menu popup control to
						// exist.
						return this.ApplicationMenuControl.ApplicationMenu.FooterToolbar.AccessibilityObject;
					case AccessibleNavigation.FirstChild:
						return this.GetChild( 0 );
					case AccessibleNavigation.LastChild:
						int lastChildIndex = this.GetChildCount() - 1;
						// With no tools there is no last child.
						if( lastChildIndex < 0 )
							return null;

						return this.GetChild( lastChildIndex );
				}

				return null;
			}

			#endregion Navigate

			#region Parent

			/// <summary>
			/// Gets the parent of an accessible object.
			/// </summary>
			/// <returns>An AccessibleObject object that represents the parent of this object, or null if there is no parent. </returns>
			public override AccessibleObject Parent
			{
				get
				{
					if ( this.ApplicationMenuControl != null )
						return this.ApplicationMenuControl.AccessibilityObject;

					return null;
				}
			}

			#endregion Parent

			#region Role

			/// <summary>
			/// Gets the role of this accessible object.
			/// </summary>
			public override AccessibleRole Role
			{
				get { return AccessibleRole.Grouping; }
			}

			#endregion Role

			#region State

			/// <summary>
			/// Gets the state of this accessible object.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates states = AccessibleStates.None;

					// An area without a menu item area element is reported as invisible.
					if ( this.MenuItemAreaUIElement == null )
						states |= AccessibleStates.Invisible;

					return states;
				}
			}

			#endregion State

			#region ApplicationMenuArea

			public ApplicationMenuArea ApplicationMenuArea
			{
				get { return this.applicationMenuArea; }
			}

			#endregion ApplicationMenuArea

			#region Private/Internal Properties

			#region MenuItemAreaUIElement

			private MenuItemAreaUIElement MenuItemAreaUIElement
			{
				get
				{
					return this.applicationMenuArea.UIElement as MenuItemAreaUIElement;
				}
			}

			#endregion // MenuItemAreaUIElement

			#region ApplicationMenuControl

			private ApplicationMenuControl ApplicationMenuControl
			{
				get
				{
					// Null when the area has no menu or the menu has no agent yet.
					if ( this.ApplicationMenuArea.ApplicationMenu == null ||
						this.ApplicationMenuArea.ApplicationMenu.MenuAgent == null )
						return null;

					return this.ApplicationMenuArea.ApplicationMenu.MenuAgent.PopupControl as ApplicationMenuControl;
				}
			}
		
			#endregion // ApplicationMenuControl

			#endregion // Private/Internal Properties
		}
		#endregion

		#region UIRole

		/// <summary>
		/// Specifies the UIRole associated with the object. The UIRole is used to get from the AppStyling service the applicable settings associated with this UIRole which is then combined with the specified overrides on this object.
		/// </summary>
		[Browsable( false )]
		public abstract UIRole UIRole { get; }

		#endregion // UIRole

		#region ResolveRoleAndSettingsAppearance

		/// <summary>
		/// Resolves the area's role and the appearance of its settings, in the order the resolution order of the
		/// toolbars manager sets.
		/// </summary>
		internal void ResolveRoleAndSettingsAppearance( UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			ResolutionOrderInfo orderInfo = StyleUtils.GetResolutionOrder( this.ToolbarsManager );

			if ( orderInfo.UseStyleBefore && role != null )
				role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );

			if ( orderInfo.UseControlInfo && this.HasSettings && this.Settings.HasAppearance )
				this.Settings.Appearance.MergeData( ref appearance, ref requestedProps );

			if ( orderInfo.UseStyleAfter && role != null )
				role.ResolveAppearance( ref appearance, ref requestedProps, RoleState.Normal );
		}

		#endregion // ResolveRoleAndSettingsAppearance

		#region Abstract Definitions

        internal abstract MenuItemsCollection MenuItems { get; }
        internal abstract int FirstItemIndex { get; }
		internal abstract int DefaultMinWidth { get; }
		internal abstract bool DefaultShowTooltips { get; }
		internal abstract bool DefaultUseLargeImages { get; }

        protected abstract UIElement UIElement { get; }

		internal abstract void ResolveAppearance( UIRole role, ref AppearanceData appearance, ref AppearancePropFlags requestedProps );

		protected internal abstract UIElement GetUIElement( UIElement parent );
		#endregion // Abstract Definitions

	}

	#endregion //ApplicationMenuAreaBase Class


}
