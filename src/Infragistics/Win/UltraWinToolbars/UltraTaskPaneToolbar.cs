#region Using Directives

using System;
using Infragistics.Shared;
using TypeConverter = System.ComponentModel.TypeConverterAttribute;
using BrowsableAttribute = System.ComponentModel.BrowsableAttribute;
using CategoryAttribute = System.ComponentModel.CategoryAttribute;
using DescriptionAttribute = System.ComponentModel.DescriptionAttribute;
using DesignerSerializationVisibility = System.ComponentModel.DesignerSerializationVisibility;
using DesignerSerializationVisibilityAttribute = System.ComponentModel.DesignerSerializationVisibilityAttribute;
using EditorAttribute = System.ComponentModel.EditorAttribute;
using EditorBrowsableState = System.ComponentModel.EditorBrowsableState;
using InvalidEnumArgumentException = System.ComponentModel.InvalidEnumArgumentException;
using RefreshProperties = System.ComponentModel.RefreshProperties;
using RefreshPropertiesAttribute = System.ComponentModel.RefreshPropertiesAttribute;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Win.Pager;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UIAutomation;
using System.Collections.Generic;
using Infragistics.Win.UIAutomation.Stubs;
using System.Windows.Automation.Provider;
using System.Windows.Automation;

#endregion Using Directives

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
    /// Object representing a TaskPaneToolbar within the UltraToolbarsManager.
	/// </summary>
	[TypeConverterAttribute(typeof(UltraTaskPaneToolbar.TaskPaneToolbarConverter))]
	[Serializable()]
	public class UltraTaskPaneToolbar : UltraToolbar, IToolsCollectionOwner, IDeserializationCallback
	{
		#region ToolbarConverters

		/// <summary>
		/// The type converter for the UltraTaskPaneToolbar.
		/// </summary>
		public class TaskPaneToolbarConverter : UltraToolbar.ToolbarConverter
		{
            private static bool FilterOutProperty(PropertyDescriptor pd)
            {
                string displayName = pd.DisplayName;
                // IsMainMenuBar is hidden because it does not apply to a task pane toolbar.
                if (displayName == "IsMainMenuBar")
                    return true;

                return false;
            }

            #region GetProperties

            /// <summary>
            /// Returns the properties of the toolbar, without the ones that do not apply to a task pane toolbar.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                PropertyDescriptorCollection properties = base.GetProperties(context, value, attributes);

                int count = 0;
                // Two passes: the first counts the properties that remain, so the array can be
                // sized exactly before the second pass fills it.
                for (int i = 0; i < properties.Count; i++)
                {
                    if (!FilterOutProperty(properties[i]))
                        count++;
                }

                PropertyDescriptor[] filteredProperties = new PropertyDescriptor[count];
                int index = 0;
                for (int i = 0; i < properties.Count; i++)
                {
                    if (!FilterOutProperty(properties[i]))
                    {
                        filteredProperties[index] = properties[i];
                        index++;
                    }
                }

                return new PropertyDescriptorCollection(filteredProperties);
            }

            #endregion GetProperties
		}
		#endregion ToolbarConverters

		#region Member Variables

        private AppearanceHolder            activeCaptionAppearanceHolder;
		private AppearanceHolder			appearanceHolder;
        private AppearanceHolder            hotTrackScrollButtonAppearanceHolder;
        private AppearanceHolder            navigationButtonAreaAppearanceHolder;
		private AppearanceHolder			scrollButtonAppearanceHolder;

		/// <summary>
		/// The height, in pixels, of the splitter bar.
		/// </summary>
		internal const int SplitterExtent = 3;

		/// <summary>
		/// The docked content defaults to 125 pixels. A min or max of 0 means no limit.
		/// </summary>
		private const int DockedContentExtentDefault = 125;
		private const int DockedContentExtentMinMaxDefault = 0;
		private int dockedContentExtent = DockedContentExtentDefault;
		private int dockedContentExtentMin = DockedContentExtentMinMaxDefault;
		private int dockedContentExtentMax = DockedContentExtentMinMaxDefault;
        /// <summary>
        /// An empty floating size means unset, and the size is derived in
        /// CalculateFloatingWindowSize.
        /// </summary>
        private static readonly Size FloatingContentSizeDefault = Size.Empty;
        private Size floatingContentSize = FloatingContentSizeDefault;
        private Size floatingContentSizeMin = FloatingContentSizeDefault;
        private Size floatingContentSizeMax = FloatingContentSizeDefault;

        private ToolBase homeTaskPaneTool = null;

		private ToolBase selectedTaskPaneTool = null;

		private NavigationButtonStyle navigationButtonStyle = NavigationButtonStyle.Default;
		private TaskPaneToolbarMenuTool navigationMenuTool = null;
		private TaskPaneToolbarLabelTool navigationLabelTool = null;
		private DefaultableBoolean allowNavigationViaMenu = DefaultableBoolean.Default;
		private const bool AllowResizeDefault = true;
		private bool allowResize = AllowResizeDefault;

		private DefaultableBoolean showHomeButton = DefaultableBoolean.Default;

		private bool wasEnterInvokedForContentControl = false;

		private UltraToolbar headerToolbar = null;

		private ToolbarCloseButtonTool closeButtonTool = null;

		/// <summary>
		/// The menu width cap when docked Top or Bottom. It is also the default floating content
		/// width.
		/// </summary>
		private const int MaxHorizontalDockedMenuWidth = 200;

		// These tools are lazily created by their properties.
		private TaskPaneNavigationTool navigateHomeTool = null;
		private TaskPaneNavigationTool navigatePreviousTool = null;
		private TaskPaneNavigationTool navigateNextTool = null;

		private PagerInfo pagerInfo = null;
		/// <summary>
		/// Constant that indicates an uninitialized cached value.
		/// </summary>
		private const int CachedValueIsNotSet = 0;

		private int cachedMinimumHeaderWidth = UltraTaskPaneToolbar.CachedValueIsNotSet;
		private int cachedHeaderHeight = UltraTaskPaneToolbar.CachedValueIsNotSet;

		/// <summary>
		/// The history and the tool keys are not written by default serialization; GetObjectData
		/// and the deserialization constructor handle them.
		/// </summary>
		[NonSerialized()]
		private HistoryList history;

		[NonSerialized()]
		private string selectedTaskPaneToolKey;

		[NonSerialized()]
		private string homeTaskPaneToolKey;

		// Menu settings read during deserialization; applied once deserialization completes.
		private MenuSettings serializedMenuSettings = null;

		/// <summary>
		/// The two history snapshots used to swap histories around an MDI merge.
		/// </summary>
		[NonSerialized()]
		private HistoryList snapShotMdiMergedHistoryList;
		[NonSerialized()]
		private HistoryList snapShotNonMdiMergeHistoryList;

		private TaskPaneToolResizeMode toolResizeMode = TaskPaneToolResizeMode.Default;
		#endregion Member Variables

		#region Constants

		internal const int PreContentAreaPaddingY = 1;
		internal const int PreNavigationButtonPadding = 3;
		internal const int PostNavigationButtonPadding = 5;
		internal const int PreNavigationSeparatorSpacing = 3;
		internal const int PostNavigationSeparatorSpacing = 3;
		internal const int NavigationSeparatorWidth = 2;
		internal const int PreNavigationToolSpacing = 2;
		
		#endregion Constants

		#region Constructor

		/// <summary>
		/// Initializes a new instance of an UltraTaskPaneToolbar object.  For simplicity
		/// list controls such as UltraToolbarsManager.Toolbars.Add(&lt;key&gt;) are usually
		/// used.
		/// </summary>
		public UltraTaskPaneToolbar(string key)
			: base(key)
		{
		}

		#endregion Constructor

		#region IDeserializationCallback.OnDeserialization

		/// <summary>
		/// Runs after the whole object graph is rebuilt, so the holders exist here.
		/// </summary>
		void IDeserializationCallback.OnDeserialization(Object sender)
		{
			// Re-wire the appearance notification so that the object will be
			// hooked up.
			//
			if (this.appearanceHolder != null)
				this.appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);

			if (this.activeCaptionAppearanceHolder != null)
				this.activeCaptionAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);

			if (this.hotTrackScrollButtonAppearanceHolder != null)
				this.hotTrackScrollButtonAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);

			if (this.scrollButtonAppearanceHolder != null)
				this.scrollButtonAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);

			if (this.navigationButtonAreaAppearanceHolder != null)
				this.navigationButtonAreaAppearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(SubObjectPropChangeHandler);

			// We have to re-initialize the settings, since they do not get serialized
			if (this.headerToolbar != null)
				this.headerToolbar.InternalSetToolbarSettings( this.Settings );

			// Restore the saved menu settings
			if ( this.serializedMenuSettings != null )
			{
                // Accessing NavigationMenuTool creates the menu tool if needed. The saved settings
                // are applied only then, and the temporary copy is cleared so it is not applied
                // twice.
                this.NavigationMenuTool.InternalSetMenuSettings( this.serializedMenuSettings, true );
				this.serializedMenuSettings = null;
			}

			this.OnDeserialization( sender );
		}

		#endregion IDeserializationCallback.OnDeserialization

		#region Serialization

		#region GetObjectData

		/// <summary>
		/// Callers need the serialization permission to reach this method.
		/// </summary>
		[SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			// The context will either be a bool indicating MDI Merge state or a regular streaming context
			bool mdiState = (context.Context is bool) ? (bool)context.Context : false;

			if ( this.ShouldSerializeAppearance() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Appearance", this.appearanceHolder );

			if ( this.ShouldSerializeNavigationButtonAreaAppearance() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "NavigationButtonAreaAppearance", this.navigationButtonAreaAppearanceHolder );

			if ( this.ShouldSerializeActiveCaptionAppearance() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ActiveCaptionAppearance", this.activeCaptionAppearanceHolder );

			if ( this.ShouldSerializeScrollButtonAppearance() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "ScrollButtonAppearance", this.scrollButtonAppearanceHolder );

			if ( this.ShouldSerializeHotTrackScrollButtonAppearance() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "HotTrackScrollButtonAppearance", this.hotTrackScrollButtonAppearanceHolder );

			if ( this.ShouldSerializeAllowResize() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "AllowResize", this.allowResize);

			if ( this.ShouldSerializeAllowNavigationViaMenu() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "AllowNavigationViaMenu", this.allowNavigationViaMenu);

			if ( this.ShouldSerializeDockedContentExtent() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "DockedContentExtent", this.dockedContentExtent );

			if ( this.ShouldSerializeDockedContentExtentMin() )
                Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "DockedContentExtentMin", this.dockedContentExtentMin );

			if ( this.ShouldSerializeDockedContentExtentMax() )
                Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "DockedContentExtentMax", this.dockedContentExtentMax );

            if (this.ShouldSerializeFloatingContentSize())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "FloatingContentSize", this.floatingContentSize);

            if (this.ShouldSerializeFloatingContentSizeMin())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "FloatingContentSizeMin", this.floatingContentSizeMin);

            if (this.ShouldSerializeFloatingContentSizeMax())
                Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "FloatingContentSizeMax", this.floatingContentSizeMax);

            // The tools themselves are persisted by their keys.
            if ( this.ShouldSerializeHomeTaskPaneTool() )
                Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "HomeTaskPaneToolKey", this.HomeTaskPaneToolKey );

            if ( this.ShouldSerializeSelectedTaskPaneTool() )
                Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "SelectedTaskPaneToolKey", this.SelectedTaskPaneToolKey );

			if ( this.ShouldSerializeNavigationButtonStyle() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "NavigationButtonStyle", this.NavigationButtonStyle);

			if ( this.ShouldSerializeNavigationMenuSettings() )
				 Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "NavigationMenuSettings", this.NavigationMenuSettings);

			if ( this.ShouldSerializeShowHomeButton() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ShowHomeButton", this.ShowHomeButton);

			if ( this.ShouldSerializeToolResizeMode() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "ToolResizeMode", this.ToolResizeMode);

			if ( mdiState )
			{
				// If there was a snapshot, then 
				if ( this.snapShotMdiMergedHistoryList != null )
					Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "MdiMergedHistoryList", this.snapShotMdiMergedHistoryList);
				// Save the normal history stored
				if ( this.snapShotNonMdiMergeHistoryList != null )
					Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "HistoryList", this.snapShotNonMdiMergeHistoryList);
				else
					// If no snapshot, just save the current history if there is one
					if ( this.history != null && this.history.Count > 0 )
					Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "HistoryList", this.history);
			
			}

		}

		#endregion // GetObjectData

		#region Serializable Constructor
		/// <summary>
		/// Deserialization contructor (called by run-time during deserialization)
		/// </summary>
		/// <param name="info">Serialization information</param>
		/// <param name="context">Streaming context</param>
		protected UltraTaskPaneToolbar(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			// Entries are matched by name, so absent entries keep the field defaults, and unknown
			// names from other streams are ignored.
			System.Runtime.Serialization.SerializationInfoEnumerator en = info.GetEnumerator();

			while (en.MoveNext())
			{
				SerializationEntry entry = en.Current;

				switch ( entry.Name )
				{
					case "Appearance":
						appearanceHolder = ( AppearanceHolder ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;

					case "NavigationButtonAreaAppearance":
						navigationButtonAreaAppearanceHolder = ( AppearanceHolder ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;

					case "ActiveCaptionAppearance":
						activeCaptionAppearanceHolder = ( AppearanceHolder ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;

					case "ScrollButtonAppearance":
						scrollButtonAppearanceHolder = ( AppearanceHolder ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;

					case "HotTrackScrollButtonAppearance":
						hotTrackScrollButtonAppearanceHolder = ( AppearanceHolder ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;

					case "AllowResize":
						allowResize = ( bool ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( bool ), allowResize );
						break;

					case "AllowNavigationViaMenu":
						allowNavigationViaMenu = ( DefaultableBoolean ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), allowNavigationViaMenu );
						break;

					case "DockedContentExtent":
						dockedContentExtent = ( int ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( int ), dockedContentExtent );
						break;

					case "DockedContentExtentMin":
						dockedContentExtentMin = ( int ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( int ), dockedContentExtentMin );
						break;

					case "DockedContentExtentMax":
						dockedContentExtentMax = ( int ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( int ), dockedContentExtentMax );
						break;

					case "FloatingContentSize":
						floatingContentSize = ( Size ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( Size ), floatingContentSize );
						break;

					case "FloatingContentSizeMin":
						floatingContentSizeMin = ( Size ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( Size ), floatingContentSizeMin );
						break;

					case "FloatingContentSizeMax":
						floatingContentSizeMax = ( Size ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( Size ), floatingContentSizeMax );
						break;

					case "HomeTaskPaneToolKey":
						homeTaskPaneToolKey = ( string ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( string ), homeTaskPaneToolKey );
						break;

					case "SelectedTaskPaneToolKey":
						selectedTaskPaneToolKey = ( string ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( string ), selectedTaskPaneToolKey );
						break;

					case "NavigationButtonStyle":
						navigationButtonStyle = ( NavigationButtonStyle ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( NavigationButtonStyle ), navigationButtonStyle );
						break;

					case "NavigationMenuSettings":
						// Menu settings are held until OnDeserialization, because the menu tool is
						// not created during construction.
						serializedMenuSettings = ( MenuSettings ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( MenuSettings ), serializedMenuSettings );
						break;

					case "ShowHomeButton":
						showHomeButton = ( DefaultableBoolean ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( DefaultableBoolean ), showHomeButton );
						break;

					case "ToolResizeMode":
						toolResizeMode = ( TaskPaneToolResizeMode ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( TaskPaneToolResizeMode ), toolResizeMode );
						break;

					case "MdiMergedHistoryList":
						// The merged snapshot and the history list are restored into different
						// fields. This mirrors the two lists written by GetObjectData.
						snapShotMdiMergedHistoryList = ( HistoryList ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( HistoryList ), snapShotMdiMergedHistoryList );
						break;

					case "HistoryList":
						history = ( HistoryList ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( HistoryList ), history );
						break;
				}
			}
		}
		#endregion // Serializable Constructor
		#endregion // Serialization

		#region Properties

			#region Public Properties

				#region Appearance
		/// <summary>
		/// Determines the appearance of the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraTaskPaneToolbar_P_Appearance")]
		public AppearanceBase Appearance
		{
			get
			{
				this.CreateAppearanceHolder(ref this.appearanceHolder);
				return this.appearanceHolder.Appearance;
			}

			set
			{
                if (this.appearanceHolder != null && this.appearanceHolder.HasAppearance && value == this.appearanceHolder.Appearance)
					return;

                this.SetAppearanceHolder(ref this.appearanceHolder, value);

                this.NotifyPropChange(PropertyIds.Appearance);
			}
		}

		/// <summary>
		/// Indicates if the <see cref="Appearance"/> property has been set.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasAppearance
		{
			get 
			{ 
				return this.appearanceHolder != null ? this.appearanceHolder.HasAppearance : false; 
			}
		}

		/// <summary>
		/// Indicates if the <see cref="Appearance"/> property should be persisted.
		/// </summary>
        protected bool ShouldSerializeAppearance()
		{
			return this.appearanceHolder != null ? this.appearanceHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the <see cref="Appearance"/> to its default value.
		/// </summary>
		public void ResetAppearance()
		{
			// The reset and the notification happen only when an appearance was set.
			if ( this.HasAppearance )
			{
			    this.appearanceHolder.Reset();
			    this.NotifyPropChange( PropertyIds.Appearance );
			}
		}
				#endregion // Appearance

				#region NavigationButtonAreaAppearance

		/// <summary>
		/// Determines the appearance of the ButtonArea in the TaskPaneToolbar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraTaskPaneToolbar_P_NavigationButtonAreaAppearance")]
		public AppearanceBase NavigationButtonAreaAppearance
		{
			get
			{
				this.CreateAppearanceHolder(ref this.navigationButtonAreaAppearanceHolder);
				return  this.navigationButtonAreaAppearanceHolder.Appearance;
			}

			set
			{
                if (this.navigationButtonAreaAppearanceHolder != null && this.navigationButtonAreaAppearanceHolder.HasAppearance && value == this.navigationButtonAreaAppearanceHolder.Appearance)
					return;

                this.SetAppearanceHolder(ref this.navigationButtonAreaAppearanceHolder, value);

                this.NotifyPropChange(PropertyIds.NavigationButtonAreaAppearance);
			}
		}

		/// <summary>
		/// Indicates if the <see cref="NavigationButtonAreaAppearance"/> property has been set.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasNavigationButtonAreaAppearance
		{
			get 
			{ 
				return this.navigationButtonAreaAppearanceHolder != null ? this.navigationButtonAreaAppearanceHolder.HasAppearance : false; 
			}
		}

		/// <summary>
		/// Indicates if the <see cref="NavigationButtonAreaAppearance"/> property should be persisted.
		/// </summary>
        protected bool ShouldSerializeNavigationButtonAreaAppearance()
		{
			return this.navigationButtonAreaAppearanceHolder != null ? this.navigationButtonAreaAppearanceHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the <see cref="NavigationButtonAreaAppearance"/> to its default value.
		/// </summary>
		public void ResetNavigationButtonAreaAppearance()
		{
			if( this.HasNavigationButtonAreaAppearance )
			{
				this.navigationButtonAreaAppearanceHolder.Reset();
			    this.NotifyPropChange( PropertyIds.NavigationButtonAreaAppearance );
			}
		}
				#endregion // NavigationButtonAreaAppearance
		
				#region ActiveCaptionAppearance
		/// <summary>
		/// Determines the appearance of the caption of the active tool in the TaskPaneToolbar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraTaskPaneToolbar_P_ActiveCaptionAppearance")]
		public AppearanceBase ActiveCaptionAppearance
		{
			get
			{
				this.CreateAppearanceHolder(ref this.activeCaptionAppearanceHolder);
				return activeCaptionAppearanceHolder.Appearance;
			}

			set
			{
                if (this.activeCaptionAppearanceHolder != null && this.activeCaptionAppearanceHolder.HasAppearance && value == this.activeCaptionAppearanceHolder.Appearance)
					return;

                this.SetAppearanceHolder(ref this.activeCaptionAppearanceHolder, value);

                this.NotifyPropChange(PropertyIds.ActiveCaptionAppearance);
			}
		}

		/// <summary>
		/// Indicates if the <see cref="ActiveCaptionAppearance"/> property has been set.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasActiveCaptionAppearance
		{
			get 
			{ 
				return this.activeCaptionAppearanceHolder != null ? this.activeCaptionAppearanceHolder.HasAppearance : false; 
			}
		}

		/// <summary>
		/// Indicates if the <see cref="ActiveCaptionAppearance"/> property should be persisted.
		/// </summary>
        protected bool ShouldSerializeActiveCaptionAppearance()
		{
			return this.activeCaptionAppearanceHolder != null ? this.activeCaptionAppearanceHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the <see cref="ActiveCaptionAppearance"/> to its default value.
		/// </summary>
		public void ResetActiveCaptionAppearance()
		{
			if( this.HasActiveCaptionAppearance )
			{
				this.activeCaptionAppearanceHolder.Reset();
			    this.NotifyPropChange( PropertyIds.ActiveCaptionAppearance );
			}
		}
				#endregion // ActiveCaptionAppearance
		
				#region ScrollButtonAppearance

		/// <summary>
		/// Determines the appearance of the scroll buttons in the TaskPaneToolbar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraTaskPaneToolbar_P_ScrollButtonAppearance")]
		public AppearanceBase ScrollButtonAppearance
		{
			get
			{
				this.CreateAppearanceHolder(ref this.scrollButtonAppearanceHolder);
				return scrollButtonAppearanceHolder.Appearance;
			}

			set
			{
                if (this.scrollButtonAppearanceHolder != null && this.scrollButtonAppearanceHolder.HasAppearance && value == this.scrollButtonAppearanceHolder.Appearance)
					return;

                this.SetAppearanceHolder(ref this.scrollButtonAppearanceHolder, value);

                this.NotifyPropChange(PropertyIds.ScrollButtonAppearance);
			}
		}

		/// <summary>
		/// Indicates if the <see cref="ScrollButtonAppearance"/> property has been set.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasScrollButtonAppearance
		{
			get 
			{ 
				return this.scrollButtonAppearanceHolder != null ? this.scrollButtonAppearanceHolder.HasAppearance : false; 
			}
		}

		/// <summary>
		/// Indicates if the <see cref="ScrollButtonAppearance"/> property should be persisted.
		/// </summary>
        protected bool ShouldSerializeScrollButtonAppearance()
		{
			return this.scrollButtonAppearanceHolder != null ? this.scrollButtonAppearanceHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the <see cref="ScrollButtonAppearance"/> to its default value.
		/// </summary>
		public void ResetScrollButtonAppearance()
		{
			if( this.HasScrollButtonAppearance )
			{
				this.scrollButtonAppearanceHolder.Reset();
			    this.NotifyPropChange( PropertyIds.ScrollButtonAppearance );
			}
		}
				#endregion // ScrollButtonAppearance

				#region HotTrackScrollButtonAppearance

		/// <summary>
		/// Determines the appearance of the scroll buttons when they are hot-tracked in the TaskPaneToolbar.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraTaskPaneToolbar_P_HotTrackScrollButtonAppearance")]
		public AppearanceBase HotTrackScrollButtonAppearance
		{
			get
			{
				this.CreateAppearanceHolder(ref this.hotTrackScrollButtonAppearanceHolder);
				return hotTrackScrollButtonAppearanceHolder.Appearance;
			}

			set
			{
                if (this.hotTrackScrollButtonAppearanceHolder != null && this.hotTrackScrollButtonAppearanceHolder.HasAppearance && value == this.hotTrackScrollButtonAppearanceHolder.Appearance)
					return;

                this.SetAppearanceHolder(ref this.hotTrackScrollButtonAppearanceHolder, value);

                this.NotifyPropChange(PropertyIds.HotTrackScrollButtonAppearance);
			}
		}

		/// <summary>
		/// Indicates if the <see cref="HotTrackScrollButtonAppearance"/> property has been set.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHotTrackScrollButtonAppearance
		{
			get 
			{ 
				return this.hotTrackScrollButtonAppearanceHolder != null ? this.hotTrackScrollButtonAppearanceHolder.HasAppearance : false; 
			}
		}

		/// <summary>
		/// Indicates if the <see cref="HotTrackScrollButtonAppearance"/> property should be persisted.
		/// </summary>
        protected bool ShouldSerializeHotTrackScrollButtonAppearance()
		{
			return this.hotTrackScrollButtonAppearanceHolder != null ? this.hotTrackScrollButtonAppearanceHolder.ShouldSerialize() : false;
		}

		/// <summary>
		/// Resets the <see cref="HotTrackScrollButtonAppearance"/> to its default value.
		/// </summary>
		public void ResetHotTrackScrollButtonAppearance()
		{
			if( this.HasHotTrackScrollButtonAppearance )
			{
				this.hotTrackScrollButtonAppearanceHolder.Reset();
			    this.NotifyPropChange( PropertyIds.HotTrackScrollButtonAppearance );
			}
		}
				#endregion // HotTrackScrollButtonAppearance

				#region AllowNavigationViaMenu
		
		/// <summary>
		/// Specifies when navigation tools are displayed in the menu in the header of the TaskPaneToolbar. 
		/// </summary>
		/// <seealso cref="AllowNavigationViaMenuResolved"/>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraTaskPaneToolbar_P_AllowNavigationViaMenu")]  
		public DefaultableBoolean AllowNavigationViaMenu
		{
			get
			{
				return this.allowNavigationViaMenu;
			}
			set
			{
				if ( value == this.allowNavigationViaMenu )
					return;
				
				this.VerifyCanBeModified( );

				this.allowNavigationViaMenu = value;

				this.NotifyPropChange( PropertyIds.AllowNavigationViaMenu );
			}
		}

		/// <summary>
		/// Indicates if the <see cref="AllowNavigationViaMenu"/> property should be persisted.
		/// </summary>
		protected bool ShouldSerializeAllowNavigationViaMenu()
		{
			// Only an explicit True or False is persisted.
			return this.allowNavigationViaMenu != DefaultableBoolean.Default;			
		}

		/// <summary>
		/// Resets the <see cref="AllowNavigationViaMenu"/> property to its default value.
		/// </summary>
		public void ResetAllowNavigationViaMenu()
		{
			this.AllowNavigationViaMenu = DefaultableBoolean.Default;
		}


		/// <summary>
		/// Returns the resolved instance of the <see cref="AllowNavigationViaMenu"/> property.  Unlike the 
		/// AllowNavigationViaMenu property, if AllowNavigationViaMenu is Default, 
		/// AllowNavigationViaMenuResolved will return True if there is more than one
		/// visible tool in the toolbar, and False otherwise. In design mode it always returns True.
		/// </summary>
		[ Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool AllowNavigationViaMenuResolved
		{
			get
			{
				// When in design mode, we always want to resolve to true
				if (this.ToolbarsManager == null || this.ToolbarsManager.IsDesignMode)
					return true;

				DefaultableBoolean allowNavViaMenu = this.allowNavigationViaMenu;

				switch( allowNavViaMenu )
				{
					case DefaultableBoolean.True:
						return true;
					case DefaultableBoolean.False:
						return false;
					default:
						return this.HasMultipleVisibleTaskPaneTools;
				}
			}
		}
				#endregion // AllowNavigationViaMenu

				#region AllowResize 

		/// <summary>
		/// Determines whether the content area of the TaskPaneToolbar can be resized.
		/// </summary>
		/// <seealso cref="DockedContentExtent"/>
		/// <seealso cref="FloatingContentSize"/>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraTaskPaneToolbar_P_AllowResize")]
		public bool AllowResize
		{
			get
			{
				return this.allowResize;
			}
			set
			{
				if ( value == this.allowResize )
					return;

				this.VerifyCanBeModified( );

				this.allowResize = value;

				this.NotifyPropChange( PropertyIds.AllowResize );
			}
		}

		/// <summary>
		/// Indicates if the <see cref="AllowResize"/> property should be persisted.
		/// </summary>
		protected bool ShouldSerializeAllowResize()
		{
			return this.allowResize != UltraTaskPaneToolbar.AllowResizeDefault;
		}

		/// <summary>
		/// Resets the <see cref="AllowResize"/> property to its default value.
		/// </summary>
		public void ResetAllowResize()
		{
			this.AllowResize = UltraTaskPaneToolbar.AllowResizeDefault;
		}

		/// <summary>
		/// The resize setting used at run time and design time.
		/// </summary>
		internal bool AllowResizeResolved
		{
			get
			{
				// In design mode, only toolbars that are not inherited can be resized.
				bool isDesignMode = this.ToolbarsManager != null && this.ToolbarsManager.IsDesignMode;

				if ( isDesignMode )
					return !this.Inherited;

				return this.allowResize;
			}
		}
				#endregion //AllowResize 

				#region DockedContentExtent

		/// <summary>
		/// The amount of space, in pixels, the content area occupies when the TaskPaneToolbar is docked.
		/// </summary>
		/// <seealso cref="DockedContentExtent"/>
		/// <seealso cref="DockedContentExtentMin"/>
		/// <seealso cref="DockedContentExtentMax"/>
		/// <seealso cref="FloatingContentSizeMin"/>
		/// <seealso cref="FloatingContentSizeMax"/>
		/// <seealso cref="AllowResize"/>
		/// <seealso cref="TaskPaneToolResizeMode"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraTaskPaneToolbar_P_DockedContentExtent")]
		public int DockedContentExtent
		{
			get
			{
				return this.dockedContentExtent;
			}
			set
			{
				if ( value == this.dockedContentExtent )
					return;

				this.VerifyCanBeModified();

				// Negative values are rejected. Zero is allowed.
				if(value < 0)
					throw new ArgumentOutOfRangeException("DockedContentExtentMax", value, string.Format(SR.GetString("LE_ArgumentOutOfRange_ValueTooLow"), "DockedContentExtentMax", DockedContentExtentMinMaxDefault));

				this.dockedContentExtent = value;

				this.NotifyPropChange( PropertyIds.DockedContentExtent );
			}
		}

		/// <summary>
		/// Indicates if the <see cref="DockedContentExtent"/> property should be persisted.
		/// </summary>
        protected bool ShouldSerializeDockedContentExtent()
		{
            return (this.dockedContentExtent != UltraTaskPaneToolbar.DockedContentExtentDefault);
		}

		/// <summary>
		/// Resets the <see cref="DockedContentExtent"/> to its default value.
		/// </summary>
		public void ResetDockedContentExtent()
		{
            this.DockedContentExtent = UltraTaskPaneToolbar.DockedContentExtentDefault;
		}

				#endregion // DockedContentExtent

				#region DockedContentExtentMin

		/// <summary>
		/// The minimum amount of space the content area can occupy when the TaskPaneToolbar is docked.
		/// </summary>
		/// <seealso cref="DockedContentExtent"/>
		/// <seealso cref="DockedContentExtentMin"/>
		/// <seealso cref="DockedContentExtentMax"/>
		/// <seealso cref="FloatingContentSizeMin"/>
		/// <seealso cref="FloatingContentSizeMax"/>
		/// <seealso cref="AllowResize"/>
		/// <seealso cref="TaskPaneToolResizeMode"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraTaskPaneToolbar_P_DockedContentExtentMin")]
		public int DockedContentExtentMin
		{
			get
			{
				
				return this.dockedContentExtentMin;
			}
			set
			{
				if ( value == this.dockedContentExtentMin )
					return;

				this.VerifyCanBeModified( );

				if(value < 0)
					throw new ArgumentOutOfRangeException("DockedContentExtentMax", value, string.Format(SR.GetString("LE_ArgumentOutOfRange_ValueTooLow"), "DockedContentExtentMax", DockedContentExtentMinMaxDefault));

				this.dockedContentExtentMin = value;

				this.NotifyPropChange( PropertyIds.DockedContentExtentMin );
			}
		}

		/// <summary>
		/// Indicates if the <see cref="DockedContentExtentMin"/> property should be persisted.
		/// </summary>
        protected bool ShouldSerializeDockedContentExtentMin()
		{
			return this.dockedContentExtentMin != DockedContentExtentMinMaxDefault;
		}

		/// <summary>
		/// Resets the <see cref="DockedContentExtentMin"/> to its default value.
		/// </summary>
		public void ResetDockedContentExtentMin()
		{
			this.DockedContentExtentMin = DockedContentExtentMinMaxDefault;
		}
				#endregion // DockedContentExtentMin

				#region DockedContentExtentMax

		/// <summary>
		/// The maximum amount of space the content area can occupy when the TaskPaneToolbar is docked.
		/// </summary>
		/// <seealso cref="DockedContentExtent"/>
		/// <seealso cref="DockedContentExtentMin"/>
		/// <seealso cref="DockedContentExtentMax"/>
		/// <seealso cref="FloatingContentSizeMin"/>
		/// <seealso cref="FloatingContentSizeMax"/>
		/// <seealso cref="AllowResize"/>
		/// <seealso cref="TaskPaneToolResizeMode"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraTaskPaneToolbar_P_DockedContentExtentMax")]
		public int DockedContentExtentMax
		{
			get
			{
				return this.dockedContentExtentMax;
			}
			set
			{
				if ( value == this.dockedContentExtentMax )
					return;

				this.VerifyCanBeModified( );

				if(value < 0)
					throw new ArgumentOutOfRangeException("DockedContentExtentMax", value, string.Format(SR.GetString("LE_ArgumentOutOfRange_ValueTooLow"), "DockedContentExtentMax", DockedContentExtentMinMaxDefault));

				this.dockedContentExtentMax = value;

				this.NotifyPropChange( PropertyIds.DockedContentExtentMax );
			}
		}

		/// <summary>
		/// Indicates if the <see cref="DockedContentExtentMax"/> property should be persisted.
		/// </summary>
        protected bool ShouldSerializeDockedContentExtentMax()
		{
			return this.dockedContentExtentMax != DockedContentExtentMinMaxDefault;
		}

		/// <summary>
		/// Resets the <see cref="DockedContentExtentMax"/> to its default value.
		/// </summary>
		public void ResetDockedContentExtentMax()
		{
			this.DockedContentExtentMax = DockedContentExtentMinMaxDefault;
		}
				#endregion // DockedContentExtentMax

				#region FloatingContentSize

		/// <summary>
		/// Determines the logical size of the content area when the TaskPaneToolbar is floating.
		/// </summary>
        /// <seealso cref="FloatingContentSizeMin"/>
        /// <seealso cref="FloatingContentSizeMax"/>
        /// <seealso cref="AllowResize"/>
		[LocalizedDescription("LD_UltraTaskPaneToolbar_P_FloatingContentSize")]
		[LocalizedCategory("LC_Appearance")]
        [RefreshProperties ( RefreshProperties.Repaint )]
		public Size FloatingContentSize
		{
			get
			{
				return this.floatingContentSize;
			}
			set
			{
				if ( value == this.floatingContentSize )
					return;

				this.VerifyCanBeModified( );

				// Each dimension must be zero or more; Size.Empty means unset.
				if( value.Width < 0 || value.Height < 0)
					throw new ArgumentOutOfRangeException("FloatingContentSize", value, string.Format(SR.GetString("LE_ArgumentOutOfRange_ValueTooLow"), "FloatingContentSize", Size.Empty));
				
				// We need to reset the actual size of the floating toolbar or else our new FloatingContentSize
				// will not be picked up until the toolbar is redocked.
				base.InternalSetFloatingSize( Size.Empty );
				
				this.floatingContentSize = value;

				this.NotifyPropChange( PropertyIds.FloatingContentSize );
			}
		}

		/// <summary>
		/// Indicates if the FloatingContentSize property should be persisted.
		/// </summary>
        protected bool ShouldSerializeFloatingContentSize()
		{
            return (this.floatingContentSize != UltraTaskPaneToolbar.FloatingContentSizeDefault);
		}

		/// <summary>
		/// Resets the FloatingContentSize to its default value.
		/// </summary>
		public void ResetFloatingContentSize()
		{
			this.FloatingContentSize = UltraTaskPaneToolbar.FloatingContentSizeDefault;
		}

				#endregion // FloatingContentSize

				#region FloatingContentSizeMin

        /// <summary>
        /// Determines the minimum logical size of the content area when the TaskPaneToolbar is floating.
        /// </summary>
        /// <seealso cref="FloatingContentSize"/>
        /// <seealso cref="FloatingContentSizeMin"/>
        /// <seealso cref="FloatingContentSizeMax"/>
        /// <seealso cref="AllowResize"/>
        [LocalizedDescription("LD_UltraTaskPaneToolbar_P_FloatingContentSizeMin")]
        [LocalizedCategory("LC_Behavior")]
        public Size FloatingContentSizeMin
        {
            get
            {
                return this.floatingContentSizeMin;
            }
            set
            {
                if (value == this.floatingContentSizeMin)
                    return;

                if (value.Width < 0 || value.Height < 0)
                    throw new ArgumentOutOfRangeException("FloatingContentSizeMin", value, string.Format(SR.GetString("LE_ArgumentOutOfRange_ValueTooLow"), "FloatingContentSizeMin", Size.Empty));

                this.floatingContentSizeMin = value;

                this.NotifyPropChange(PropertyIds.FloatingContentSizeMin);
            }
        }

        /// <summary>
        /// Indicates if the FloatingContentSizeMin property should be persisted.
        /// </summary>
        protected bool ShouldSerializeFloatingContentSizeMin()
        {
            return (this.floatingContentSizeMin != UltraTaskPaneToolbar.FloatingContentSizeDefault);
        }

        /// <summary>
        /// Resets the FloatingContentSizeMin to its default value.
        /// </summary>
        public void ResetFloatingContentSizeMin()
        {
            this.FloatingContentSizeMin = UltraTaskPaneToolbar.FloatingContentSizeDefault;
        }

				#endregion // FloatingContentSizeMin

				#region FloatingContentSizeMax

        /// <summary>
        /// Determines the maximum logical size of the content area when the TaskPaneToolbar is floating.
        /// </summary>
        /// <seealso cref="FloatingContentSize"/>
        /// <seealso cref="FloatingContentSizeMin"/>
        /// <seealso cref="FloatingContentSizeMax"/>
        /// <seealso cref="AllowResize"/>
        [LocalizedDescription("LD_UltraTaskPaneToolbar_P_FloatingContentSizeMax")]
        [LocalizedCategory("LC_Behavior")]
        public Size FloatingContentSizeMax
        {
            get
            {
                return this.floatingContentSizeMax;
            }
            set
            {
                if (value == this.floatingContentSizeMax)
                    return;

                if (value.Width < 0 || value.Height < 0)
                    throw new ArgumentOutOfRangeException("FloatingContentSizeMax", value, string.Format(SR.GetString("LE_ArgumentOutOfRange_ValueTooLow"), "FloatingContentSizeMax", Size.Empty));

                this.floatingContentSizeMax = value;

                this.NotifyPropChange(PropertyIds.FloatingContentSizeMax);
            }
        }

        /// <summary>
        /// Indicates if the FloatingContentSizeMax property should be persisted.
        /// </summary>
        protected bool ShouldSerializeFloatingContentSizeMax()
        {
            return (this.floatingContentSizeMax != UltraTaskPaneToolbar.FloatingContentSizeDefault);
        }

        /// <summary>
        /// Resets the FloatingContentSizeMax to its default value.
        /// </summary>
        public void ResetFloatingContentSizeMax()
        {
            this.FloatingContentSizeMax = UltraTaskPaneToolbar.FloatingContentSizeDefault;
        }

				#endregion // FloatingContentSizeMax

				#region HomeTaskPaneTool

		/// <summary>
		/// The tool that is displayed when the Home button is clicked.
		/// </summary>
		/// <seealso cref="HomeTaskPaneToolKey"/>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraTaskPaneToolbar_P_HomeTaskPaneTool")]
		[ TypeConverterAttribute( typeof( TaskPaneToolPropertyTypeConverter ) )]
		[ Editor( typeof( TaskPaneToolPropertyUITypeEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
        [ DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ToolBase HomeTaskPaneTool 
		{
			get
			{
                return this.homeTaskPaneTool;
			}
			set
			{
				if ( this.homeTaskPaneTool == value )
					return;

				// The same type rule as for the selected tool applies: a task pane tool, its
				// wrapper, or an empty merge placeholder.
				if(value != null && !(value is TaskPaneTool || value.UnderlyingTool is TaskPaneTool || ( value is MdiMergePlaceholderTool && value.UnderlyingTool == null) ) )
					throw new ArgumentException( SR.GetString("LE_V2_Exception_125", "HomeTaskPaneTool" ) );

				if ( null != value )
				{
					// As for the selection, the instance from this toolbar's collection replaces
					// the one passed in. Without a manager the index check is skipped.
					int index = this.Tools.IndexOf( value.Key );
					if ( index < 0 && null != this.ToolbarsManager )
						throw new ArgumentException( SR.GetString("LE_V2_Exception_126") );
					value = this.Tools[index];
				}

				this.homeTaskPaneTool = value;
                // A direct assignment supersedes any pending key from deserialization.
                this.homeTaskPaneToolKey = null;
				
                this.VerifyNavigateButtonState();

				this.NotifyPropChange( PropertyIds.HomeTaskPaneTool );
			}
		}

		/// <summary>
		/// Indicates if the <see cref="HomeTaskPaneTool"/> property should be persisted.
		/// </summary>
		protected bool ShouldSerializeHomeTaskPaneTool()
		{
			return this.HomeTaskPaneTool != null;
		}

		/// <summary>
		/// Gets or sets the tool key of the home task pane tool.
		/// </summary>
		[ Browsable( false )]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[ DefaultValue( null ) ]
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public string HomeTaskPaneToolKey
		{
			get
			{
				// Return the non-serialized value if there is one.
				return this.homeTaskPaneTool != null ? this.homeTaskPaneTool.Key : this.homeTaskPaneToolKey;
			}
			set
			{
				this.homeTaskPaneToolKey = value;
				// The key is resolved immediately if possible; otherwise it stays pending.
				this.InitializeSerializedToolsFromKey( );
			}
		}
				#endregion // HomeTaskPaneTool

				#region IsActive

		/// <summary>
		/// Indicates if the TaskPaneToolbar is currently the ActiveTaskPaneToolbar.
		/// </summary>
		[ Browsable( false )]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool IsActive
		{
			get
			{
				if ( null != this.ToolbarsManager )
					return this.ToolbarsManager.IsTaskPaneToolbarActive( this );

				return false;

			}
		}
				#endregion IsActive

				#region NavigationButtonStyle

				/// <summary>
        /// Specifies how the TaskPaneToolbar's navigation buttons behave.
        /// </summary>
        /// <remarks>
        /// <para class="body">By default, NavigationButtonStyle is NavigationButtonStyle.Default, which means that UltraTaskPaneToolbar will resolve its navigation buttons behavior based on how that UltraTaskPaneToolbar is used.</para>
        /// <para class="body">The navigation buttons are the Home, Previous and Next buttons.</para>
        /// </remarks>
        /// <seealso cref="NavigationButtonStyle"/>
        /// <seealso cref="NavigationButtonStyleResolved"/>
        /// <seealso cref="ShowHomeButton"/>
		[LocalizedDescription("LD_UltraTaskPaneToolbar_P_NavigationButtonStyle")]
		[LocalizedCategory("LC_Behavior")]
		public NavigationButtonStyle NavigationButtonStyle
		{
			get
			{
				return this.navigationButtonStyle;
			}

			set
			{
				if ( this.navigationButtonStyle == value )
					return;

                // Undefined enum values are rejected before they are stored.
                if (false == System.Enum.IsDefined(typeof(NavigationButtonStyle), value))
					throw new InvalidEnumArgumentException( "NavigationButtonStyle", (int) value, typeof( NavigationButtonStyle ) );

				this.navigationButtonStyle = value;

                this.VerifyNavigateButtonState();

                this.NotifyPropChange( PropertyIds.NavigationButtonStyle );
			}

		}

        /// <summary>
        /// Returns the resolved instance of the NavigationButtonStyle.  Unlike the NavigationButtonStyle property,
        /// NavigationButtonStyleResolved never returns NavigationButtonStyle.Default.
        /// </summary>
        /// <remarks>
        /// <para class="body">When NavigationButtonStyle is Default, this property will return NavigationButtonStyle.None if UltraToolbarsManager is not in design mode and there are not multiple visible tools in the UltraTaskPaneToolbar.</para>
        /// <para class="body">Otherwise, this property will return NavigationButtonStyle.History</para>
        /// </remarks>
        /// <seealso cref="NavigationButtonStyle"/>
        /// <seealso cref="NavigationButtonStyleResolved"/>
		[ Browsable( false )]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public NavigationButtonStyle NavigationButtonStyleResolved
		{
			get
			{
				// The cast is redundant but harmless, since the field already has this enum type.
				if ( navigationButtonStyle != NavigationButtonStyle.Default )
					return this.navigationButtonStyle;

				// Without a manager this resolves to History, because the single-tool check needs
				// a run-time manager.
				if (this.ToolbarsManager != null &&
				  !this.ToolbarsManager.IsDesignMode &&
				  !this.HasMultipleVisibleTaskPaneTools )
					return NavigationButtonStyle.None;

				else
					return NavigationButtonStyle.History;
			}
		}

		/// <summary>
		/// Indicates if the <see cref="NavigationButtonStyle"/> property should be persisted.
		/// </summary>
        protected bool ShouldSerializeNavigationButtonStyle()
        {
            return (this.NavigationButtonStyle != NavigationButtonStyle.Default);
        }

		/// <summary>
        /// Resets the <see cref="NavigationButtonStyle"/> to its default value
		/// </summary>
		public void ResetNavigationButtonStyle()
		{
			this.NavigationButtonStyle = NavigationButtonStyle.Default;
		}

				#endregion // NavigationButtonStyle

				#region NavigationMenuSettings

		/// <summary>
		/// Specifies the behavior of the TaskPaneToolbar menu in the header.
		/// </summary>
		/// <remarks>
		/// <p class="body">When multiple TaskPaneTools exist in a TaskPaneToolbar, the header can show a list of tools that the user can select from to navigate between the TaskPaneTools.  This object defines how this menu behaves and looks.</p>
		/// </remarks>
		/// <seealso cref="AllowNavigationViaMenu"/>
		/// <seealso cref="MenuSettings.MaxWidth"/>
		[LocalizedDescription("LD_UltraTaskPaneToolbar_P_NavigationMenuSettings")]
		[LocalizedCategory("LC_Appearance")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content )]
		public MenuSettings NavigationMenuSettings
		{
			get
			{
				// Reading the settings creates the navigation menu tool if needed.
				return this.NavigationMenuTool.Settings;
			}
		}

        /// <summary>
        /// Indicates if the NavigationMenuSettings property should be persisted.
        /// </summary>
        protected bool ShouldSerializeNavigationMenuSettings()
        {
            // The menu tool is not created just to test or reset its settings.
            if (navigationMenuTool != null)
                return navigationMenuTool.ShouldSerializeSettings();

            return false;
        }

		/// <summary>
		/// Resets the <see cref="NavigationMenuSettings"/> to its default value.
		/// </summary>
		public void ResetNavigationMenuSettings()
		{
            if (navigationMenuTool != null)
                navigationMenuTool.ResetSettings();
		}

				#endregion // NavigationMenuSettings

				#region ScrollPosition

		/// <summary>
		/// Determines the scroll position when viewing the TaskPaneToolbar in the ScrollableArea.
		/// </summary>
		[ Browsable( false )]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int ScrollPosition
		{
			get
			{
				// Reading the position does not create the pager.
				if (this.pagerInfo == null)
					return 0;
				else
					return this.PagerInfo.Position;
			}
			set
			{
				// Reading PagerInfo creates the pager if needed, whereas the getter reports 0
				// without creating one.
				if (this.PagerInfo.Position == value)
					return;

				this.PagerInfo.Position = value;

				if (this.ToolbarsManager != null)
				{
					UltraToolbarsDockArea dockArea = ToolbarsManager.GetToolbarDockArea(this);
					// The dock area's child elements are marked dirty so the new scroll position
					// is drawn.
					dockArea.DirtyChildElements();
				}
			}
		}

		/// <summary>
		/// Returns the minumum ScrollPosition for the <see cref="UltraTaskPaneToolbar"/>, currently  0.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ScrollPositionMinimum
		{
			get { return 0; }
		}

		/// <summary>
		/// Returns the maximum ScrollPosition for the <see cref="UltraTaskPaneToolbar"/>.
		/// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int ScrollPositionMaximum
		{
			get
			{
				return this.PagerInfo.MaximumScrollPosition;
			}
		}
				#endregion // ScrollPosition

				#region SelectedTaskPaneTool

		/// <summary>
		/// Retrieves the currently selected TaskPaneTool.
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraTaskPaneToolbar_P_SelectedTaskPaneTool")]
		[ Editor( typeof( TaskPaneToolPropertyUITypeEditor ), typeof( System.Drawing.Design.UITypeEditor ) )]
		[ TypeConverterAttribute( typeof( TaskPaneToolPropertyTypeConverter ) )]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public ToolBase SelectedTaskPaneTool
		{
			get
			{
				return this.selectedTaskPaneTool;
			}
			set
			{
				this.SetSelectedTaskPaneTool( value, true );
			}
		}

        /// <summary>
        /// Indicates if the SelectedTaskPaneTool property should be persisted.
        /// </summary>
        protected bool ShouldSerializeSelectedTaskPaneTool()
        {
            return this.SelectedTaskPaneTool != null;
        }

		/// <summary>
		/// Gets or sets the tool key of the selected task pane tool.
		/// </summary>
		[ Browsable( false )]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )]
		[ DefaultValue( null ) ]
		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		public string SelectedTaskPaneToolKey
		{
			get
			{
				// Return the non-serialized value if there is one.
				return this.selectedTaskPaneTool != null ? this.selectedTaskPaneTool.Key : this.selectedTaskPaneToolKey;
			}
			set
			{
				this.selectedTaskPaneToolKey = value;
				// The key is resolved immediately if possible; otherwise it stays pending.
				this.InitializeSerializedToolsFromKey( );
			}
		}
				#endregion // SelectedTaskPaneTool

				#region ShowHomeButton

		/// <summary>
		/// Specifies if the Home button is displayed in the navigation button area.
		/// <seealso cref="ShowHomeButtonResolved"/>
		/// <seealso cref="NavigationButtonStyle"/>
		/// </summary>
		[LocalizedDescription("LD_UltraTaskPaneToolbar_P_ShowHomeButton")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean ShowHomeButton
		{
			get
			{
				return this.showHomeButton;
			}
			set
			{
				if( this.showHomeButton == value )
					return;

				this.VerifyCanBeModified( );

                if (false == System.Enum.IsDefined(typeof(DefaultableBoolean), value))
					throw new InvalidEnumArgumentException( "ShowHomeButton", (int) value, typeof( DefaultableBoolean ) );

				this.showHomeButton = value;

				this.NotifyPropChange( PropertyIds.ShowHomeButton );
			}
		}

        /// <summary>
        /// Indicates if the ShowHomeButton property should be persisted.
        /// </summary>
        protected bool ShouldSerializeShowHomeButton()
        {
            return (this.ShowHomeButton != DefaultableBoolean.Default);
        }

        /// <summary>
        /// Resets the ShowHomeButton property to its default value.
        /// </summary>
        public void ResetShowHomeButton()
        {
            this.ShowHomeButton = DefaultableBoolean.Default;
        }

		/// <summary>
		/// Returns the resolved instance of the ShowHomeButton property. 
		/// Unlike the ShowHomeButton property, this property never returns Default.  
		/// </summary>
        [ Browsable( false )]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool ShowHomeButtonResolved
		{
			get
			{
				if ( this.showHomeButton != DefaultableBoolean.Default )
					return this.showHomeButton == DefaultableBoolean.True;

				if (this.ToolbarsManager == null)
					return false;

				// At run time a single visible tool leaves nothing to navigate to, so the button
				// is hidden unless set explicitly.
				if (!this.ToolbarsManager.IsDesignMode && !this.HasMultipleVisibleTaskPaneTools)
					return false;

				// In Office2k and OfficeXP, the Home button is always on the header, so resolve to false if we're using one of those styles
				ToolbarStyle toolbarStyle = this.ToolbarsManager.StyleResolved;
				// For these two styles the explicit True and False settings above still apply;
				// only Default resolves to false.
				if (toolbarStyle == ToolbarStyle.Office2000 ||
					toolbarStyle == ToolbarStyle.OfficeXP)
					return false;

				return true;
			}
		}
				#endregion // ShowHomeButton

				#region ToolResizeMode

		/// <summary>
		/// Determines how the TaskPaneTool is resized if the TaskPaneToolbar's content area is resized.
		/// </summary>
		[LocalizedDescription("LD_UltraTaskPaneToolbar_P_ToolResizeMode")]
		[LocalizedCategory("LC_Behavior")]
		public TaskPaneToolResizeMode ToolResizeMode
		{
			get
			{
				return this.toolResizeMode;
			}
			set
			{
				if( this.toolResizeMode == value )
					return;

				this.VerifyCanBeModified( );

				// Undefined enum values are rejected.
				if(false == System.Enum.IsDefined(typeof(TaskPaneToolResizeMode), value))
					throw new InvalidEnumArgumentException("ToolResizeMode", (int)value, typeof(TaskPaneToolResizeMode));
			
				this.toolResizeMode = value;

				this.NotifyPropChange( PropertyIds.ToolResizeMode );
			}
		}

        /// <summary>
        /// Indicates if the ToolResizeMode property should be persisted.
        /// </summary>
        protected internal bool ShouldSerializeToolResizeMode()
		{
            return (this.ToolResizeMode != TaskPaneToolResizeMode.Default);
		}

		/// <summary>
		/// Resets the ToolResizeMode property to its default value.
		/// </summary>
		public void ResetToolResizeMode()
		{
			this.ToolResizeMode = TaskPaneToolResizeMode.Default;
		}


		#endregion //ToolResizeMode

		#endregion Public Properties

			#region Internal Properties

		/// <summary>
		/// The close button tool is created on first use and disposed in OnDispose.
		/// </summary>
		internal ToolbarCloseButtonTool CloseButtonTool
		{
			get 
			{ 
				if (this.closeButtonTool == null)
                    this.closeButtonTool = new ToolbarCloseButtonTool(this);
				return this.closeButtonTool; 
			}
		}

		/// <summary>
		/// True while focus is inside the content control.
		/// </summary>
		internal bool WasEnterInvokedForContentControl
		{
			get { return this.wasEnterInvokedForContentControl; }
		}

		/// <summary>
		/// The caption shown in the header menu.
		/// </summary>
		internal string HeaderMenuCaption
		{
			get
			{
				// If the toolbar is showing the Header caption, don't
				// show the Menu caption.
				//
				if (this.ShowHeaderLabelInToolbar)
					return null;

				return this.SelectedToolHeaderCaption;
			}
		}

		/// <summary>
		/// The caption shown in the header label.
		/// </summary>
		internal string HeaderLabelCaption
		{
			get
			{
				// If the toolbar is not showing the header label, there is no caption for it.
				//
				if (!this.ShowHeaderLabelInToolbar)
					return null;

				if (this.ToolbarsManager != null &&
					this.ToolbarsManager.IsDesignMode &&
					this.Tools.Count == 0)
				{
					return SR.GetString("NewToolPlaceHolderCaption");
				}

				return this.SelectedToolHeaderCaption;
			}
		}

		/// <summary>
		/// The tooltip for the navigation menu.
		/// </summary>
		internal static string HeaderMenuToolToolTipText
		{
			// The tooltip is the same for all instances.
			get	{ return SR.GetString("TaskPaneNavigationMenuToolTip"); }
		}
	
		/// <summary>
		/// A separate toolbar that holds the header tools.
		/// </summary>
		internal UltraToolbar HeaderToolbar
		{
			get
			{
				// The header toolbar is created on first use and gets this toolbar's settings.
				if (this.headerToolbar == null)
				{
					this.headerToolbar = new UltraToolbar( this );
					this.headerToolbar.InternalSetToolbarSettings( this.Settings );
				}

				return this.headerToolbar;
			}
			
		}

		/// <summary>
		/// The header toolbar height, cached during a resize.
		/// </summary>
		internal int HeaderToolbarHeight
		{
			get
			{
				// The cached value is used only between OnResizeBegin and OnResizeEnd, so the
				// header is not re-measured on every drag step. Zero is reserved as "not cached".
				if (this.cachedHeaderHeight != UltraTaskPaneToolbar.CachedValueIsNotSet)
					return this.cachedHeaderHeight;

				int height = this.HeaderToolbar.Height;

				// When the Microsoft color table is used, the header keeps a minimum of 25 pixels.
				//
				if ( this.ToolbarsManager != null &&
					this.ToolbarsManager.MSColors != null )
					return Math.Max(25, height);

				return height;
			}
		}

		/// <summary>
		/// The whole header area height, including the navigation area when it is shown.
		/// </summary>
		internal int HeaderAreaHeight
		{
			get
			{
				// The extra pixel sits between the header toolbar and the content. Example: header
				// 25 and navigation area 24 give 50.
				int height = this.HeaderToolbarHeight + 1;

				if (this.ShowNavigationArea)
					height += this.NavigationAreaHeight;

				return height;
			}
		}

		/// <summary>
		/// The raw extent, without the splitter or header.
		/// </summary>
		internal int InternalDockedContentExtent 
		{ 
			get { return this.dockedContentExtent; }
		}

		/// <summary>
		/// The height of the navigation button row.
		/// </summary>
		internal int NavigationAreaHeight
		{
			get
			{
				// The navigation area height is taken from the Home tool's minimum size.
				System.Drawing.Size size = this.NavigateHomeTool.MinimumSize;
				return size.Height;
			}
		}

        /// <summary>
		/// Specifies how wide, in pixels, the area that contains the Previous, Home and Next buttons would be, if it was shown.
		/// </summary>
        internal int NavigationAreaWidth
		{
			get
			{
				int width = 0;

				// The width is built left to right: Previous, an optional separator, Next, an
				// optional separator, Home, then fixed outer padding. Example with both groups,
				// 20-pixel buttons and all separators: 2+20 + 8 + 2+20 + 8 + 2+20 + 8 = 90.
				if (this.ShowNextPreviousButtons )
				{
					width += UltraTaskPaneToolbar.PreNavigationToolSpacing + this.NavigatePreviousTool.CalculateLogicalSizeOfToolInstanceHelper().Width;

					// Add space for a separator if the next button is the start of a separate group.
					if (this.NavigateNextTool.IsFirstInGroupResolved )
						width += UltraTaskPaneToolbar.PreNavigationSeparatorSpacing + UltraTaskPaneToolbar.NavigationSeparatorWidth + UltraTaskPaneToolbar.PostNavigationSeparatorSpacing;

					width += UltraTaskPaneToolbar.PreNavigationToolSpacing + this.NavigateNextTool.CalculateLogicalSizeOfToolInstanceHelper().Width;
				}

				// Add space for the home button if it is being shown.
				if (this.ShowHomeButtonResolved)
				{
					// Add a separator if the home button is the start of a separate 
					// group. Also, don't add space before the first button.
					if ( width != 0 && this.NavigateHomeTool.IsFirstInGroupResolved )
						width += UltraTaskPaneToolbar.PreNavigationSeparatorSpacing + UltraTaskPaneToolbar.NavigationSeparatorWidth + UltraTaskPaneToolbar.PostNavigationSeparatorSpacing;

					width += UltraTaskPaneToolbar.PreNavigationToolSpacing + this.NavigateHomeTool.CalculateLogicalSizeOfToolInstanceHelper().Width;
				}

				// The outer padding is always counted, so with no buttons the width is 8.
				width += UltraTaskPaneToolbar.PreNavigationButtonPadding + UltraTaskPaneToolbar.PostNavigationButtonPadding;

				return width;
			}
		} // NavigationAreaWidth
 
        /// <summary>
        /// Returns the tool that represents the "Home" navigation Tool shown in the header area.
        /// </summary>
		internal TaskPaneNavigationTool NavigateHomeTool
		{
			get
			{
				if ( null == this.navigateHomeTool ) 
				{
					this.navigateHomeTool = new TaskPaneNavigationTool( this, TaskPaneNavigationToolType.Home );
					// The navigation tools are created on first use with their enabled state taken
					// from the current home and history. VerifyNavigateButtonState keeps them in
					// sync afterwards.
					this.navigateHomeTool.InstanceProps.IsFirstInGroup = true;
					this.navigateHomeTool.SharedProps.Enabled = this.CanNavigateToHomeTool;
				}
				return this.navigateHomeTool;
			}

        } // NavigateHomeTool


        /// <summary>
        /// Returns the tool that represents the "Previous" navigation Tool shown in the header area.
        /// </summary>
		internal TaskPaneNavigationTool NavigatePreviousTool
		{
			get
			{
				if ( null == this.navigatePreviousTool )
				{
					this.navigatePreviousTool = new TaskPaneNavigationTool( this, TaskPaneNavigationToolType.Back );
					this.navigatePreviousTool.InstanceProps.IsFirstInGroup = true;
					this.navigatePreviousTool.SharedProps.Enabled = this.History.CanMoveBack;
				}
				return this.navigatePreviousTool;
			}

        } // NavigatePreviousTool


        /// <summary>
        /// Returns the tool that represents the "Next" navigation Tool shown in the header area.
        /// </summary>
		internal TaskPaneNavigationTool NavigateNextTool
		{
			get
			{
				if ( null == this.navigateNextTool )
				{
					this.navigateNextTool = new TaskPaneNavigationTool( this, TaskPaneNavigationToolType.Forward );
					this.navigateNextTool.InstanceProps.IsFirstInGroup = true;
					this.navigateNextTool.SharedProps.Enabled = this.History.CanMoveForward;
				}

				// If we're showing Office2k or OfficeXP, we don't want the IsFirstInGroup property set 
				// for the Next button since we won't be drawing the separator anyway.
				if ( null != this.ToolbarsManager)
				{
					ToolbarStyle style = this.ToolbarsManager.StyleResolved;
					if (style == Win.UltraWinToolbars.ToolbarStyle.Office2000 || style == Win.UltraWinToolbars.ToolbarStyle.OfficeXP)
						navigateNextTool.InstanceProps.IsFirstInGroup = false;
					else
						navigateNextTool.InstanceProps.IsFirstInGroup = true;
				}

				return this.navigateNextTool;
			}
        } // NavigateNextTool

        /// <summary>
        /// Returns the tool that represents the NavigationLabelTool in the Task Pane header menu area.
        /// </summary>
		internal TaskPaneToolbarLabelTool NavigationLabelTool
		{
			get
			{
				if ( null == this.navigationLabelTool )
				{
					// The label stretches to fill the header, and its changes are routed through
					// SubObjectPropChangeHandler.
					this.navigationLabelTool = new TaskPaneToolbarLabelTool( this );
					this.navigationLabelTool.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					this.navigationLabelTool.SharedProps.Spring = true;
				}

				return this.navigationLabelTool;
			}
        }

        /// <summary>
        /// Returns the tool that represents the TaskPaneToolbarMenuTool tool in the Task Pane header menu area.
        /// </summary>
        internal TaskPaneToolbarMenuTool NavigationMenuTool
		{
			get
			{
				if ( null == this.navigationMenuTool )
				{
					this.navigationMenuTool = new TaskPaneToolbarMenuTool( this );
					this.navigationMenuTool.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					this.navigationMenuTool.SharedProps.Spring = true;

					// Set the maximum width to constrain the menu tool when it is docked either above or below the content.
					switch ( this.DockedPosition )
					{
						case DockedPosition.Top:
						case DockedPosition.Bottom:
							this.navigationMenuTool.SharedProps.MaxWidth = UltraTaskPaneToolbar.MaxHorizontalDockedMenuWidth;
							break;
					}

					this.navigationMenuTool.InstanceProps.IsFirstInGroup = true;
                    // The menu lists this toolbar's own tools as its items.
                    this.navigationMenuTool.InternalSetTools(this.Tools);
				}

				return this.navigationMenuTool;
			}
        }

        /// <summary>
		/// Specifies the maximum extent, in pixels, in which the user can resize the TaskPaneToolbar.
        /// </summary>
        /// <remarks>
		/// <p class="body">If the DockedContentExtentMax property is set to zero, this property will return int.MaxValue.</p>
		/// <p class="body">Otherwise this value is equal to the total of the following items:</p>
		/// <ul>
		/// <li>The height of the HeaderToolbar area, if the UltraTaskPaneToolbar is docked above or below the content.</li>
		/// <li>The height of the splitter bar, if AllowResize is True.</li>
		/// <li>The DockedContentExtentMax.</li>
		/// </ul>
        /// <seealso cref="DockedContentExtentMax"/>
        /// <seealso cref="MinimumDockedExtent"/>
        /// <seealso cref="MaximumDockedExtent"/>
        /// <seealso cref="AllowResize"/>
        /// </remarks>
		internal int MaximumDockedExtent
		{
			get 
			{
				// Check for zero first before we go through the effort of calculating HeaderToolbarHeight.
				if ( this.DockedContentExtentMax == 0 )
					return int.MaxValue;

				// Example: docked Top, header 25, AllowResize true and max 300 gives 25 + 3 + 300
				// = 328.
				int height = 0;				
				switch (this.DockedPosition)
				{
					case DockedPosition.Top:
					case DockedPosition.Bottom:
						height += this.HeaderToolbarHeight;
						break;
				}
				
				if (this.AllowResize)
					height += UltraTaskPaneToolbar.SplitterExtent;

				height += this.DockedContentExtentMax;
				return height;				
			}
		}

		/// <summary>
		/// Specifies the minimum extent, in pixels, in which the user can resize the TaskPaneToolbar.
		/// </summary>
		/// <remarks>
		/// <p class="body">This value is based on the following items:</p>
		/// <ul>
		/// <li>The DockedContentExtentMin.</li>
		/// <li>The height of the header toolbar when docked above or below the content, or the minimum width of the header when docked to the left or right.</li>
		/// <li>The height of the splitter bar, if AllowResize is True.</li>
		/// </ul>
        /// <seealso cref="DockedContentExtentMin"/>
        /// <seealso cref="MinimumDockedExtent"/>
        /// <seealso cref="MaximumDockedExtent"/>
        /// <seealso cref="AllowResize"/>
		/// </remarks>
		internal int MinimumDockedExtent
		{
			get 
			{
				// Top and bottom docking add the header height to the content minimum. Left and
				// right docking take the larger of the content minimum and the header and
				// navigation widths, because the header lies across the extent. Example for Left:
				// min 50, header width 120 gives 120, plus 3 for the splitter gives 123.
				int height = dockedContentExtentMin;
				switch (this.DockedPosition)
				{
					case DockedPosition.Top:
					case DockedPosition.Bottom:
						height += this.HeaderToolbarHeight;
						break;
					case DockedPosition.Left:
					case DockedPosition.Right:
						height = Math.Max(height, this.MinimumHeaderToolbarWidth);
						if (this.ShowNavigationArea)
							height = Math.Max(height, this.NavigationAreaWidth);
						break;
				}

				if (this.AllowResize)
					height += UltraTaskPaneToolbar.SplitterExtent;

				return height;
			}
		}

		/// <summary>
		/// Returns the pager content control of this <see cref="UltraTaskPaneToolbar"/>.
		/// </summary>
		internal UltraPagerContentControl PagerContentControl
		{
			get
			{
				// Without a manager there is no pager control.
				if( null == ToolbarsManager )
					return null;

				UltraPagerContentControl c = ToolbarsManager.GetToolbarPagerControl( this );

				return c;
			}
		}

		/// <summary>
		/// Returns the associated <see cref="PagerInfo"/>
		/// </summary>
		internal PagerInfo PagerInfo
		{
			get
			{
				if ( pagerInfo == null )
				{
					// The pager is created on first access.
					pagerInfo = new PagerInfo();

					// Handlers are attached once, when the pager is created. OnDispose detaches
					// the same handlers.
					pagerInfo.SubObjectPropChanged	+= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

					pagerInfo.PositionInfoChanged	+= new EventHandler(OnPagerPositionChanged);
					pagerInfo.Scrolling				+= new CancelEventHandler(OnPagerScrolling);
					pagerInfo.PagerControlResize += new PagerControlResizeEventHandler(this.OnPagerInitializeControlSize);
					pagerInfo.PaintContentArea		+= new PaintEventHandler(OnPagerContentAreaPaint);
					pagerInfo.ScrollButtonResolveCallback = new ResolveAppearanceCallback(this.OnResolvePagerScrollButtonAppearance);
					pagerInfo.HotTrackScrollButtonResolveCallback = new ResolveAppearanceCallback(this.OnResolvePagerHotTrackScrollButtonAppearance);
				}

				// Always make sure the DisplayStyle is updated when accessed and not
				// just when the PagerInfo object is first created.
				//
				if (null != this.ToolbarsManager)
				{
					ToolbarStyle style = this.ToolbarsManager.StyleResolved;

					switch (style)
					{
						default:
						case ToolbarStyle.IE4:
							pagerInfo.DisplayStyle = PagerDisplayStyle.Standard;
							break;
						case ToolbarStyle.Office2003:
							pagerInfo.DisplayStyle = PagerDisplayStyle.Office2003;
							break;
						case ToolbarStyle.VisualStudio2005:
							pagerInfo.DisplayStyle = PagerDisplayStyle.VisualStudio2005;
							break;
						case ToolbarStyle.OfficeXP:
							pagerInfo.DisplayStyle = PagerDisplayStyle.OfficeXP;
							break;
						case ToolbarStyle.Office2007:
							pagerInfo.DisplayStyle = PagerDisplayStyle.Office2007;
							break;
						case ToolbarStyle.Windows7:
							pagerInfo.DisplayStyle = PagerDisplayStyle.WindowsVista;
							break;
						case ToolbarStyle.ScenicRibbon:
							pagerInfo.DisplayStyle = PagerDisplayStyle.ScenicRibbon;
							break;
						case ToolbarStyle.Office2010:
							pagerInfo.DisplayStyle = PagerDisplayStyle.Office2010;
							break;
						case ToolbarStyle.Office2013:
							pagerInfo.DisplayStyle = PagerDisplayStyle.Office2013;
							break;
					}
				}

				return pagerInfo;
			}
		}

		/// <summary>
		/// True when the header shows a label rather than the navigation menu.
		/// </summary>
		internal bool ShowHeaderLabelInToolbar
		{
			get
			{
				// The label replaces the menu whenever the menu is unavailable, when there are no
				// tools at design time, or for the Office2000 and OfficeXP styles.
				if (!this.AllowNavigationViaMenuResolved)
					return true;

				if (this.ToolbarsManager == null)
					return true;

				// In design mode we want to always show the toolbar.
				//
				if (this.ShowInsertNewToolMessage)
					return true;

				ToolbarStyle style = this.ToolbarsManager.StyleResolved;

				if (style == ToolbarStyle.Office2000 || style == ToolbarStyle.OfficeXP)
					return true;

				return false;
			}
		}

		/// <summary>
		/// True when the design-time placeholder message is shown.
		/// </summary>
		internal bool ShowInsertNewToolMessage
		{
			get
			{
				// The placeholder message is shown only at design time on a toolbar with no tools.
				return	this.ToolbarsManager != null && 
						this.ToolbarsManager.IsDesignMode && 
						this.Tools.Count == 0;
			}
		}

		internal bool ShowNavigationMenuInToolbar
		{
			get
			{
				// The menu is shown exactly when menu navigation resolves to true.
				return this.AllowNavigationViaMenuResolved;
			}
		}
		
		/// <summary>
		/// True when the Home button sits in the header toolbar.
		/// </summary>
		internal bool ShowHomeButtonInToolbar
		{
			get
			{
				// If home button is not supposed to be shown, return false right away.
				if (!this.ShowHomeButtonResolved)
					return false;

				// Home appears in the header only when there is no separate navigation area, so it
				// is never shown twice.
				return !this.ShowNavigationArea;

			}
		}
		
		/// <summary>
		/// True when the separate navigation button area is shown.
		/// </summary>
		internal bool ShowNavigationArea
		{
			get
			{
				// The navigation area is used only when docked left, right or floating with a
				// Microsoft colour table. Otherwise its buttons are shown in the header toolbar.
				switch (this.DockedPosition)
				{
					case DockedPosition.Top:
					case DockedPosition.Bottom:
						return false;
				}

				if ( this.ToolbarsManager == null || this.ToolbarsManager.MSColors == null )
					return false;
				// Without a home button the area is shown only if Previous and Next are.
				if( !this.ShowHomeButtonResolved )
					return this.ShowNextPreviousButtons;

				// The height and width may be 0 if there are no buttons.
				return true;
			}

		}

        /// <summary>
		/// Returns whether or not the Previous and Next buttons should be displayed.
        /// </summary>
        /// <seealso cref="NavigationButtonStyle"/>
        /// <seealso cref="NavigationButtonStyleResolved"/>
        /// <seealso cref="ShowNextPreviousButtonInToolbar"/>
        internal bool ShowNextPreviousButtons
		{
			get
			{
				if (this.NavigationButtonStyleResolved == Win.UltraWinToolbars.NavigationButtonStyle.None)
					return false;

				// Any resolved style except None shows Previous and Next.
				return true;
			}
		}

		/// <summary>
		/// Returns whether or not the Previous and Next buttons should be displayed on the Header of the UltraTaskPaneToolbar.
		/// </summary>
		/// <seealso cref="NavigationButtonStyle"/>
		/// <seealso cref="NavigationButtonStyleResolved"/>
        /// <seealso cref="ShowNextPreviousButtons"/>
        internal bool ShowNextPreviousButtonInToolbar
		{
			get
			{
				if (!this.ShowNextPreviousButtons)
					return false;
				
				// They appear in the header only when no separate navigation area exists.
				return !this.ShowNavigationArea;
			}
		}

		/// <summary>
		/// The underlying toolbar as a task pane toolbar, or null.
		/// </summary>
		internal UltraTaskPaneToolbar UnderlyingTaskPaneToolbar
		{
			get
			{ 
				// A toolbar that is its own underlying toolbar is treated as having none.
				if( null == this.UnderlyingToolbar || this.UnderlyingToolbar == this)
					return null;

				// The underlying toolbar may not be a task pane toolbar, in which case this
				// returns null. It also returns null when the underlying toolbar is this toolbar
				// itself.
				return this.UnderlyingToolbar as UltraTaskPaneToolbar; // may be null
			}
		}

			#endregion Internal Properties

		#region Private Properties

		/// <summary>
		/// The extent, in pixels, of the content area plus the splitter bar if resizing is allowed, plus the
		/// height of the header if the UltraTaskPaneToolbar is docked above or below the content.
		/// </summary>
		private int ActualDockedExtent
		{
			get 
			{
				// Example: extent 125, AllowResize true, docked Bottom, header 25 gives 125 + 3 +
				// 25 = 153. When docked Left or Right the header does not add to the extent.
				int height = this.InternalDockedContentExtent;

				if (this.AllowResize)
					height += UltraTaskPaneToolbar.SplitterExtent;

				switch (this.DockedPosition)
				{
					case DockedPosition.Top:
					case DockedPosition.Bottom:
						height += this.HeaderToolbarHeight;
						break;
				}

				return height;
			}
		}

		/// <summary>
		/// True when a home tool is set.
		/// </summary>
		private bool CanNavigateToHomeTool
		{
			// Home navigation needs only a home tool to be set.
			get { return this.homeTaskPaneTool != null; }
		}
		
		/// <summary>
		/// True when at least two tools are visible.
		/// </summary>
		private bool HasMultipleVisibleTaskPaneTools
		{
			get
			{
				// Counting stops at two, because callers only need to know whether more than one
				// visible tool exists. Merge placeholders are counted like any other tool.
				int numberOfTaskPaneToolsMinusPlaceholders = 0;

				ToolsCollection tools = this.Tools;
				if (null != tools)
				{
					for (int i = 0; i < tools.Count; i++)
					{
						ToolBase tool = tools[i];
						if (tool.VisibleResolved)
						{
                            ++numberOfTaskPaneToolsMinusPlaceholders;
							if (numberOfTaskPaneToolsMinusPlaceholders > 1)
								return true;
						}
					}
				}

				return false;
			}
		}
		
		/// <summary>
		/// The live history, created on first use.
		/// </summary>
		private HistoryList History
		{
			get
			{
				// History is created on first use and is not needed at design time.
				if (this.history == null)
					this.history = new HistoryList();

				return this.history;
			}
		}

		/// <summary>
		/// Returns the minimum width of the HeaderToolbar.
		/// </summary>
		private int MinimumHeaderToolbarWidth
		{
			get
			{
				// As with the header height, this cache is filled only during a resize. Zero means
				// it is not cached, so a real width of 0 would be recalculated each time.
				if (this.cachedMinimumHeaderWidth != UltraTaskPaneToolbar.CachedValueIsNotSet)
					return this.cachedMinimumHeaderWidth;

                return this.CalculateMinimumHeaderToolbarWidth();
            }
        }

        /// <summary>
		/// Returns the calculated Minimum header toolbar width.
        /// </summary>
        private int CalculateMinimumHeaderToolbarWidth()
        {
			int minWidth = 0;

			int extraToolSpacing = this.SettingsResolved.ToolSpacingResolved;

			// Hidden tools are skipped and take no width.
			ToolBase[] extraTools = this.HeaderToolbar.ExtraTools;

			foreach (ToolBase tool in extraTools)
			{
				// Skip tools that have no space
				//
				if (!tool.IsVisible(false))
					continue;

				// Add spacing so our calculations reflect the spacing preference and separator size.
				//
				if (minWidth > 0)
				{
					minWidth += extraToolSpacing;

					if (tool.IsFirstInGroupResolved)
						minWidth += 6;
				}

				if (tool.SpringResolved)
					minWidth += tool.MinimumSize.Width;
				else
					minWidth += tool.WidthResolved;

			}

			// The docked border on both sides and a 1-pixel margin are added. This call does not
			// guard against a null manager.
			UIElementBorderWidths bw = this.ToolbarsManager.CalculateBorderWidths(
				this.SettingsResolved.BorderStyleDockedResolved,
				Border3DSide.Left | Border3DSide.Right);

			minWidth += 1 + bw.Left + bw.Right;

			// The grab handle, when present, also takes 4 pixels beside its own width.
			if (this.HeaderToolbar.GrabHandleWidth > 0)
				minWidth +=  (4 + HeaderToolbar.GrabHandleWidth);


			minWidth += this.SettingsResolved.PaddingLeftResolved + this.SettingsResolved.PaddingRightResolved;

			// The Office2000 style adds 2 more pixels.
			if (this.ToolbarsManager != null && this.ToolbarsManager.StyleResolved == ToolbarStyle.Office2000 )
				minWidth += 2;

			return minWidth;
		}

		/// <summary>
		/// Returns the header caption for the currently selected tool.
		/// </summary>
		private string SelectedToolHeaderCaption
		{
			// The caption for the selected tool, or null when nothing is selected.
			get
			{
				if (this.selectedTaskPaneTool == null)
					return null;

				TaskPaneTool taskPaneTool = this.selectedTaskPaneTool.UnderlyingTool as TaskPaneTool;

				if (taskPaneTool != null && taskPaneTool.HeaderCaption != null)
					return taskPaneTool.HeaderCaption;

				return this.selectedTaskPaneTool.CaptionResolved;
			}
		}
		#endregion // Private Properties

		#endregion

		#region Methods

			#region Private

		#region AddToHistory

		/// <summary>
		/// Records the key, not the tool, so history survives tool instances being replaced.
		/// </summary>
		private void AddToHistory(ToolBase tool)
		{
			// History is not recorded at design time or before the toolbar belongs to a manager.
			if (this.ToolbarsManager == null || this.ToolbarsManager.IsDesignMode)
				return;

			if ( tool != null )
			{
				// Reselecting the tool that is already current does not add a duplicate entry.
				if ( this.History.CurrentItem != tool.Key )
					this.History.Add(tool.Key);
			}
		}

		#endregion AddToHistory

		#region CalculateFloatingSizeHelper

		/// <summary>
		/// Adds the header areas to a content size, giving the outer floating size.
		/// </summary>
		private Size CalculateFloatingSizeHelper(Size floatingContentSize)
		{
            // The height includes the whole header area, consisting of the header and the navigation area.
            floatingContentSize.Height += this.HeaderAreaHeight;

            // The floating window is at least as wide as the header toolbar.
            floatingContentSize.Width = Math.Max(floatingContentSize.Width, this.MinimumHeaderToolbarWidth);

			if (this.ShowNavigationArea)
				floatingContentSize.Width = Math.Max(floatingContentSize.Width, this.NavigationAreaWidth);
            
            return floatingContentSize;
		}

		#endregion // CalculateFloatingSizeHelper

		#region ContainsSelectableControl

		/// <summary>
		/// True when some nested child can take focus.
		/// </summary>
		private static bool ContainsSelectableControl( Control control )
		{
			// A control that is null, hidden, disabled or without children cannot contain a
			// selectable control.
			if ( control == null || !control.HasChildren || !control.Visible || !control.Enabled )
				return false;

			// The search recurses only into visible, enabled containers and stops at the first
			// selectable descendant.
			foreach ( Control child in control.Controls )
			{
				if ( child.CanSelect )
					return true;

				if ( child.HasChildren && UltraTaskPaneToolbar.ContainsSelectableControl( child ) )
					return true;
			}

			return false;
		}

		#endregion // ContainsSelectableControl

		#region CreateAppearanceHolder

        /// <summary>
        /// Creates the holder once and hooks its change events.
        /// </summary>
        private void CreateAppearanceHolder(ref AppearanceHolder appearanceHolder)
		{
			if (appearanceHolder == null)
			{
				appearanceHolder = new AppearanceHolder();
				appearanceHolder.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
			}
		}

		#endregion // CreateAppearanceHolder

		#region DisposeAppearanceHolder

        /// <summary>
        /// The handler is detached before the holder is reset, so the reset raises no notification
        /// here.
        /// </summary>
        private void DisposeAppearanceHolder(ref AppearanceHolder appearanceHolder)
		{
			if (appearanceHolder != null)
			{
				appearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				appearanceHolder.Reset();
				appearanceHolder = null;
			}
		}

		#endregion // DisposeAppearanceHolder

		#region FindTaskPaneToolHelper

		// Finds a visible tool, preferring the one with the given key.
		//
		private ToolBase FindTaskPaneToolHelper( ToolBase toolToIgnore, 
			string preferredToolKey, bool ignoreMdiPlaceHolders )
		{
			if ( null != preferredToolKey )
			{
				// The first pass looks only for the preferred key. The second pass falls back to
				// the first visible tool, applying the same skips. It returns null when no tool
				// qualifies.
				foreach ( ToolBase tool in this.Tools )
				{
					if ( ! tool.VisibleResolved || tool == toolToIgnore )
						continue;

					if ( ignoreMdiPlaceHolders && tool is MdiMergePlaceholderTool )
						continue;

					if ( tool.Key == preferredToolKey )
						return tool;
				}
			}

			foreach ( ToolBase tool in this.Tools )
			{
				if ( ! tool.VisibleResolved || tool == toolToIgnore )
					continue;

				if ( ignoreMdiPlaceHolders && tool is MdiMergePlaceholderTool )
					continue;

				return tool;
			}

			return null;
		}

		#endregion // FindTaskPaneToolHelper	

		#region InitializeSerializedToolsFromKey

		/// <summary>
		/// Safe to call repeatedly; it applies only when the key resolves.
		/// </summary>
		private void InitializeSerializedToolsFromKey( )
		{
			if ( null != this.ToolbarsManager )
			{
				// The key is applied only once a manager exists and the key is present in Tools.
				// Otherwise the key stays pending until Initialize or OnAddedToCollection calls
				// this again.
				if ( this.homeTaskPaneToolKey != null && this.Tools.Exists( this.homeTaskPaneToolKey ) )
					this.HomeTaskPaneTool = this.Tools[ this.homeTaskPaneToolKey ];

				if ( this.selectedTaskPaneToolKey != null && this.Tools.Exists( this.selectedTaskPaneToolKey ) )
					this.SelectedTaskPaneTool = this.Tools[ this.selectedTaskPaneToolKey ];
			}
		}

		#endregion // InitializeSerializedToolsFromKey

		#region OnPagerContentControlEnter
		/// <summary>
		/// Tells the manager that focus entered the content.
		/// </summary>
		private void OnPagerContentControlEnter(object sender, EventArgs e)
		{
			// The flag records whether focus is inside the content control; Leave and Dispose
			// clear it.
			this.wasEnterInvokedForContentControl = true;
			if (this.ToolbarsManager != null)
				this.ToolbarsManager.OnTaskPaneContentControlEnter(this);	
		}
		#endregion OnPagerContentControlEnter

		#region OnPagerContentControlLeave
		/// <summary>
		/// Tells the manager that focus left the content.
		/// </summary>
		private void OnPagerContentControlLeave(object sender, EventArgs e)
		{
			this.wasEnterInvokedForContentControl = false;
			if (this.ToolbarsManager != null)
				this.ToolbarsManager.OnTaskPaneContentControlLeave(this);	
		}
		#endregion OnPagerContentControlLeave

		#region OnPagerContentControlDisposed
		/// <summary>
		/// Clears the focus flag and unhooks the control.
		/// </summary>
		private void OnPagerContentControlDisposed(object sender, EventArgs e)
		{
			this.wasEnterInvokedForContentControl = false;

			// Remove the event handlers
			Control c = sender as Control;
			
			// The control is taken from the sender, which is the control hooked in
			// OnPagerControlCreated. The handlers are removed so the disposed control does not
			// keep this toolbar alive.
			c.Enter		-= new EventHandler(OnPagerContentControlEnter);
			c.Leave		-= new EventHandler(OnPagerContentControlLeave);
			c.Disposed	-= new EventHandler(OnPagerContentControlDisposed);
		}
		#endregion OnPagerContentControlDisposed

		#region OnPagerContentAreaPaint
		/// <summary>
		/// Draws the design-time message in the content area.
		/// </summary>
		private void OnPagerContentAreaPaint(object sender, PaintEventArgs e)
		{
			// The placeholder text is only drawn at design time.
			//
			UltraToolbarsManager manager = this.ToolbarsManager;

			// The placeholder text is only drawn at design time, and only when a dock area and an
			// active pager element exist.
			if( null == manager || !manager.IsDesignMode )
				return;

			UltraToolbarsDockArea dockArea = manager.GetToolbarDockArea( this );
			
			if( null == dockArea )
				return;

			string defaultMessage;

			PagerInfo pi = sender as PagerInfo;
			if (pi == null || pi.ActiveElement == null)
				return;

			// The message shows the tool state: no selection, no control, or which control appears
			// at run time.
			if (this.SelectedTaskPaneTool == null)
				defaultMessage = SR.GetString( "TaskPane_SelectedTaskPaneNotSet" );

				// Look to see if the selected tool's Control was set
			else if (this.SelectedTaskPaneTool.Control == null)
				defaultMessage = SR.GetString( "TaskPane_SelectedTaskPaneControlNotSet" );

				// Tell user what control is actually shown.
			else
				defaultMessage = SR.GetString( "TaskPane_ControlWillDisplayAtRuntime", this.SelectedTaskPaneTool.Control.Name, this.SelectedTaskPaneTool.Control.GetType().Name );


			AppearanceData data = new AppearanceData();

			AppearancePropFlags props = AppearancePropFlags.AllRender;
            
            PagerInfo.ResolveContentAreaAppearance( ref data, ref props );

			Color color = data.ForeColor;

			// If the color is empty - try to make visible by using system colors
			if (color.IsEmpty)
				color = SystemColors.ControlText;
		
			Font font			= dockArea.Font;
			Font appearanceFont = null;

			#region Draw Text

			SolidBrush forecolorBrush = null;
			StringFormat stringFormat = null;

			try
			{
				// Retrieve the font defined in appearance collection
				appearanceFont = data.CreateFont(font);

				if (appearanceFont == null)
					appearanceFont = font;

				forecolorBrush = Utilities.CreateSolidBrush(color);

				// specify the string alignment, horizontal and vertical
				stringFormat	= new StringFormat();
              
				stringFormat.LineAlignment = StringAlignment.Center;

				stringFormat.Alignment		= StringAlignment.Center;

				// Get the active element's area
				Rectangle rect = pi.ActiveElement.Rect;

				DrawUtility.DrawString(e.Graphics, defaultMessage, appearanceFont, forecolorBrush, new RectangleF(rect.X, rect.Y, rect.Width, rect.Height), stringFormat, manager.GdiDrawStringFlags);
			}
			finally
			{
				if (forecolorBrush != null)
					forecolorBrush.Dispose();

				// This disposes the font only when it was created here from the appearance.
				if (!object.ReferenceEquals(appearanceFont, font))
					appearanceFont.Dispose();

				if (stringFormat != null)
					stringFormat.Dispose();
			}
			#endregion Draw Text

		}
		#endregion OnPagerContentAreaPaint

		#region OnPagerInitializeControlSize

		/// <summary>
		/// The pager asks for the control size, and the selected task pane tool's resize mode
		/// decides it.
		/// </summary>
		private void OnPagerInitializeControlSize(object sender, PagerControlResizeEventArgs e)
		{
			// If we don't have a tool, there isn't anything for us to resize.
			if ( this.SelectedTaskPaneTool == null )
				return;

			// The selected tool may be the task pane tool itself or a wrapper around one.
			TaskPaneTool taskPaneTool = this.SelectedTaskPaneTool as TaskPaneTool ?? this.SelectedTaskPaneTool.UnderlyingTool as TaskPaneTool;

			if ( taskPaneTool == null )
				return;

			// For auto-sizing in both dimensions, the preferred size is kept along the orientation
			// only and the available size fills the other dimension.
			if ( taskPaneTool.ResizeModeResolved == TaskPaneToolResizeMode.AutoSizeBothDimensions )
			{
				// Only take the control's preferred size in the direction
				// of the orientation, and use the available size in the other direction.
				if ( e.Orientation == Orientation.Vertical )
					e.NewControlSize = new Size( e.NewControlSize.Width, e.AvailableSize.Height );
				else
					e.NewControlSize = new Size( e.AvailableSize.Width, e.NewControlSize.Height );
			}

            TaskPaneToolResizeEventArgs args = new TaskPaneToolResizeEventArgs(taskPaneTool, e.Control, e.AvailableSize, e.NewControlSize);
			taskPaneTool.ToolbarsManager.FireEvent(ToolbarEventIds.TaskPaneToolResize, args);
            // The handler of the resize event can replace the size, so its value is copied back to
            // the pager.
            e.NewControlSize = args.NewControlSize;
		}

		#endregion OnPagerInitializeControlSize

		#region OnPagerPositionChanged

		/// <summary>
		/// Position changes need no handling here.
		/// </summary>
		private void OnPagerPositionChanged(object sender, EventArgs e)
		{
		}

		#endregion OnPagerPositionChanged
		
		#region OnPagerScrolling
		/// <summary>
		/// Returning without cancelling lets scrolling proceed.
		/// </summary>
		private void OnPagerScrolling(object sender, CancelEventArgs e)
		{
			// Scrolling is refused while the manager is dragging, capturing, or editing, and also
			// when there is no manager.
			if ( this.ToolbarsManager == null ||
				 this.ToolbarsManager.ToolbarBeingDragged != null ||
				 this.ToolbarsManager.ToolbarWithCapture != null ||
				 this.ToolbarsManager.ToolBeingDragged != null ||
				 this.ToolbarsManager.ToolBeingEdited != null )
				 e.Cancel = true;
		}
		#endregion OnPagerScrolling

		#region OnResolvePagerScrollButtonAppearance
		/// <summary>
		/// Helper method to resolve the appearance of a scroll button
		/// </summary>
		/// <param name="appearance">Appearance to be resolved</param>
		/// <param name="requestedProps">AppearanceProps that need to be resolved and cached</param>
		private void OnResolvePagerScrollButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			ResolutionOrderInfo resolutionOrderInfo  = StyleUtils.GetResolutionOrder( this.ToolbarsManager );

			// The underlying toolbar's appearance is merged first, then this toolbar's own. Values
			// found in the first merge are not requested again in the second.
			if ( resolutionOrderInfo.UseControlInfo )
			{
				if ( null != this.UnderlyingTaskPaneToolbar	&& 
					 this.UnderlyingTaskPaneToolbar.HasScrollButtonAppearance )
				{
					this.UnderlyingTaskPaneToolbar.ScrollButtonAppearance.MergeData( ref appearance, ref requestedProps );
				}

				if ( this.HasScrollButtonAppearance )
					this.ScrollButtonAppearance.MergeData( ref appearance, ref requestedProps );
			}
		}
		#endregion OnResolvePagerScrollButtonAppearance

		#region OnResolvePagerHotTrackScrollButtonAppearance
		/// <summary>
		/// Helper method to resolve the appearance of a hot track scroll button
		/// </summary>
		/// <param name="appearance">Appearance to be resolved</param>
		/// <param name="requestedProps">AppearanceProps that need to be resolved and cached</param>
		private void OnResolvePagerHotTrackScrollButtonAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// The same merge order as for plain scroll buttons applies.
			ResolutionOrderInfo resolutionOrderInfo  = StyleUtils.GetResolutionOrder( this.ToolbarsManager );

			if ( resolutionOrderInfo.UseControlInfo )
			{
				if ( this.UnderlyingTaskPaneToolbar != null
					&& this.UnderlyingTaskPaneToolbar.HasHotTrackScrollButtonAppearance )
				{
					this.UnderlyingTaskPaneToolbar.HotTrackScrollButtonAppearance.MergeData( ref appearance, ref requestedProps );
				}

				if ( this.HasHotTrackScrollButtonAppearance )
					this.HotTrackScrollButtonAppearance.MergeData( ref appearance, ref requestedProps );			
			}
		}
		#endregion OnResolvePagerHotTrackScrollButtonAppearance

		#region SetAppearanceHolder

		/// <summary>
		/// Creates the holder if needed and stores the appearance.
		/// </summary>
		private void SetAppearanceHolder( ref AppearanceHolder appearanceHolder, AppearanceBase value )
		{
			// Reassigning the same appearance is a no-op. The holder is created on first set.
			if ( appearanceHolder != null && appearanceHolder.HasAppearance && value == appearanceHolder.Appearance )
				return;

			if ( appearanceHolder == null )
				this.CreateAppearanceHolder( ref appearanceHolder );

			appearanceHolder.Appearance = value;
		}

		#endregion // SetAppearanceHolder

		#region SetSelectedTaskPaneTool

		/// <summary>
		/// This overload activates the control only when this toolbar is active.
		/// </summary>
		private void SetSelectedTaskPaneTool( ToolBase newTool, bool allowCancel )
		{
			// By default the control is activated only when this toolbar is the active task pane.
			this.SetSelectedTaskPaneTool( newTool, allowCancel, this.IsActive );
		}

		/// <summary>
		/// The full selection routine used by every other path.
		/// </summary>
		private void SetSelectedTaskPaneTool( ToolBase newTool, bool allowCancel, bool activateControl )
		{
			// Selection always goes through ToolBeingDisplayed, so the stored tool is the one
			// shown, not necessarily the instance passed in.
			if ( newTool != null )
				newTool = newTool.ToolBeingDisplayed;

			bool isChanging = newTool != this.SelectedTaskPaneTool;

			// A tool with the same key as the currently selected one is not a change.
			if ( isChanging && newTool != null && this.selectedTaskPaneTool != null && newTool.Key == this.selectedTaskPaneTool.Key )
				isChanging = false;

			if ( isChanging )
			{
				// Once a real selection is made, the pending deserialized key is dropped so that a
				// later InitializeSerializedToolsFromKey cannot override it.
				this.selectedTaskPaneToolKey = null;

				// Only task pane tools, tools whose underlying tool is one, or empty MDI merge
				// placeholders may be selected. Null is allowed and clears the selection.
				if ( newTool != null && !( newTool is TaskPaneTool || newTool.UnderlyingTool is TaskPaneTool || ( newTool is MdiMergePlaceholderTool && newTool.UnderlyingTool == null ) ) )
					throw new ArgumentException( SR.GetString( "LE_V2_Exception_125", "SelectedTaskPaneTool" ) );

				if ( newTool != null )
				{
					int index = this.Tools.IndexOf( newTool.Key );
					// Without a manager the key check is skipped and the indexer receives -1. With
					// a manager, a key missing from this toolbar is an error.
					if ( index < 0 && null != this.ToolbarsManager )
						throw new ArgumentException( SR.GetString( "LE_V2_Exception_126" ) );
					// The instance from this toolbar's own collection replaces the one passed in,
					// so the selection always refers to a tool owned here.
					newTool = this.Tools[ index ];
				}

				if ( this.ToolbarsManager != null )
				{
					BeforeTaskPaneToolSelectedEventArgs args = new BeforeTaskPaneToolSelectedEventArgs( newTool, this );
					this.ToolbarsManager.FireEvent( ToolbarEventIds.BeforeTaskPaneToolSelected, args );

					// Cancellation is honoured only when allowCancel is true. The internal callers
					// that restore state after a merge or a removal pass false, so handlers cannot
					// veto them.
					if ( args.Cancel && allowCancel )
						return;
				}

				UltraPagerContentControl contentControl = this.PagerContentControl;
				// Layout is suspended across releasing the old control and parenting the new one,
				// so the content area is laid out once at the end.
				if ( contentControl != null )
					contentControl.SuspendLayout();

				// Release the control of the previously selected tool.
				if ( this.selectedTaskPaneTool != null &&
					( this.selectedTaskPaneTool is TaskPaneTool || this.selectedTaskPaneTool.UnderlyingTool is TaskPaneTool ) )
				{
					// The old tool's control is released before the field changes.
					// EnsureSelectedToolControlIsParented, called below, relies on the new
					// selection already being in place.
					this.selectedTaskPaneTool.SetToolWithContainedControl( false, this.ToolbarsManager.GetToolbarDockArea( this ) );
				}

				this.selectedTaskPaneTool = newTool;

				// The history entry is added before the buttons are refreshed, so Back and Forward
				// reflect the new entry.
				this.AddToHistory( newTool );
				this.VerifyNavigateButtonState();
				this.EnsureSelectedToolControlIsParented();

				if ( contentControl != null )
					contentControl.ResumeLayout( true );
			}

			// Activation runs even when the selection did not change, so clicking the already
			// selected tool still moves focus into its control.
			if ( activateControl )
				this.Activate( true );

			// The After event and the property notification fire only after the control has been
			// activated and parented.
			if ( isChanging )
			{
				if ( this.ToolbarsManager != null )
					this.ToolbarsManager.FireEvent( ToolbarEventIds.AfterTaskPaneToolSelected, new TaskPaneToolbarEventArgs( this ) );

				this.NotifyPropChange( PropertyIds.SelectedTaskPaneTool );
			}
		}

		#endregion // SetSelectedTaskPaneTool

		#region VerifyNavigateButtonState

		/// <summary>
		/// Called after any change to home, style, selection or history that affects the buttons.
		/// </summary>
		private void VerifyNavigateButtonState()
		{
			// Without a manager the navigation tools are not created or updated. The same method
			// is called again from Initialize and OnAddedToCollection once a manager exists.
			if ( this.ToolbarsManager == null )
				return;

			// Home is enabled whenever a home tool is set, even if that tool is already selected.
			this.NavigateHomeTool.SharedProps.Enabled = this.CanNavigateToHomeTool;

			switch ( this.NavigationButtonStyleResolved )
			{
				case NavigationButtonStyle.None:
					this.NavigateNextTool.SharedProps.Enabled = false;
					this.NavigatePreviousTool.SharedProps.Enabled = false;
					break;

				case NavigationButtonStyle.Linear:
					// In Linear mode the buttons are enabled only when a visible neighbour exists
					// in collection order.
					this.NavigatePreviousTool.SharedProps.Enabled = this.SelectedTaskPaneTool != null &&
						this.Tools.GetPreviousTool( this.SelectedTaskPaneTool, true, true, false, false ) != null;
					this.NavigateNextTool.SharedProps.Enabled = this.SelectedTaskPaneTool != null &&
						this.Tools.GetNextTool( this.SelectedTaskPaneTool, true, true, false, false ) != null;
					break;

				case NavigationButtonStyle.History:
					this.NavigateNextTool.SharedProps.Enabled = this.History.CanMoveForward;
					this.NavigatePreviousTool.SharedProps.Enabled = this.History.CanMoveBack;
					break;
			}
		}

		#endregion // VerifyNavigateButtonState

			#endregion // Private

			#region Internal

		/// <summary>
		/// Called by UltraToolbarsManager when this TaskPaneToolbar is activated.
		/// </summary>
        /// <param name="honorAutoActivate"></param>
		internal void Activate( bool honorAutoActivate )
		{
			// Focus is attempted only when the selected tool has a control that does not already
			// contain focus, so it is not pulled away from an inner child.
			if ( null != this.selectedTaskPaneTool &&
				this.selectedTaskPaneTool.Control != null && 
				!this.selectedTaskPaneTool.Control.ContainsFocus )
			{
				ToolBase tool = this.selectedTaskPaneTool is TaskPaneTool ? this.selectedTaskPaneTool
					: this.selectedTaskPaneTool.UnderlyingTool;

				TaskPaneTool tpTool = tool as TaskPaneTool;

				bool isControlSelectable;

				// Honouring AutoActivateControl can be skipped by the caller, in which case focus
				// is always attempted.
				if ( ! honorAutoActivate )
					isControlSelectable = true;
				else if ( tpTool.AutoActivateControl == DefaultableBoolean.False )
					isControlSelectable = false;
				else if ( tpTool.AutoActivateControl == DefaultableBoolean.True )
					isControlSelectable = true;
				else
				{
					// CanSelect returns false for a container even if its child controls are selectable.
					// So dig into the child controls and see if there are any selectable controls.
					//
					isControlSelectable = this.selectedTaskPaneTool.Control.CanSelect 
						? true 
						: UltraTaskPaneToolbar.ContainsSelectableControl( this.selectedTaskPaneTool.Control );
				}

				if ( isControlSelectable )
					ToolbarsManagerUtilities.FocusControl( this.selectedTaskPaneTool.Control );
			}
		}

		#region Clone

        /// <summary>
        /// Clones this toolbar.
        /// </summary>
        /// <returns></returns>
        internal override UltraToolbarBase Clone()
		{
			// A new toolbar with the same key is built, and its settings are copied by
			// InitializeFrom.
			UltraToolbar toolbar = new UltraTaskPaneToolbar( this.Key );

			toolbar.InitializeFrom( this );

			return toolbar;
		}

		#endregion // Clone

		#region EnforceFloatingSizeMinMax

		/// <summary>
		/// Called while the floating window is resized, with the old and requested outer sizes.
		/// </summary>
		internal Size EnforceFloatingSizeMinMax(Size currentSize, Size newSize)
		{
			int headerHeight = this.HeaderAreaHeight;

			// Get the size of the content area, since we are only 
			// restricting the size of the content area, not the whole
			// TaskPaneToolbar.
			//
			newSize.Height -= headerHeight;
			currentSize.Height -= headerHeight;

			// Each limit is applied only when it is positive, because zero means unset. The
			// Max/Min with currentSize lets a window already beyond a limit keep shrinking or
			// growing toward it without snapping. Example: limit 300, current 400, requested 380
			// gives min(380, max(400, 300)) = 380.
			if ( this.floatingContentSizeMax.Width > 0 )
				newSize.Width = Math.Min( newSize.Width, Math.Max(currentSize.Width, this.floatingContentSizeMax.Width));

			if ( this.floatingContentSizeMax.Height > 0 )
				newSize.Height = Math.Min( newSize.Height, Math.Max(currentSize.Height, this.floatingContentSizeMax.Height));

			// Example for the minimum: limit 200, current 150, requested 120 gives max(120,
			// min(150, 200)) = 150, so the window can no longer shrink but is not forced up to
			// 200.
			if ( this.floatingContentSizeMin.Width > 0 )
				newSize.Width = Math.Max( newSize.Width, Math.Min(currentSize.Width, this.floatingContentSizeMin.Width));

			if ( this.floatingContentSizeMin.Height > 0 )
				newSize.Height = Math.Max( newSize.Height, Math.Min(currentSize.Height, this.floatingContentSizeMin.Height));

			// The header's own minimum width wins over FloatingContentSizeMax, so the header tools
			// always fit.
			newSize.Width = Math.Max( newSize.Width, this.MinimumHeaderToolbarWidth);

			if (this.ShowNavigationArea)
				newSize.Width = Math.Max(newSize.Width, this.NavigationAreaWidth);

			// Replace the height of the header.
			//
			if( newSize.Height < 0)
				newSize.Height = 0;

			newSize.Height += headerHeight;

			return newSize;
		}
		#endregion // EnforceFloatingSizeMinMax

		#region EnsureSelectedToolControlIsParented

        /// <summary>
        /// Makes the pager show the selected tool's control, or none.
        /// </summary>
        internal void EnsureSelectedToolControlIsParented()
		{
            // Each early return below leaves parenting unchanged. A missing content control or
            // manager means there is nothing to parent yet.
            UltraPagerContentControl control = this.PagerContentControl;
            if (null == control)
                return;

			if (this.ToolbarsManager == null)
				return;

			// Keep control parented to the dockarea if there is no task pane tool selected.
			//
			if ( this.selectedTaskPaneTool == null )
			{
				// This is reached only when PagerContentControl exists, which assumes pagerInfo
				// was created by then through OnPagerControlCreated.
				if (this.pagerInfo.Control == null)
					return;

				// With no selection, the previously shown control is detached so that it does not
				// stay in the content area.
				this.ToolbarsManager.ReparentControl( this.pagerInfo.Control, null, null );

				return;
			}

			// Nothing is done if the selected control is already the displayed one, which avoids
			// reparenting on every call.
			if ( this.pagerInfo.Control == this.selectedTaskPaneTool.Control )
				return;

			// If the selected tool already contains its control, we don't have to do anything.
			if ( this.selectedTaskPaneTool.ToolWithContainedControl == this.selectedTaskPaneTool )
				return;


			// The old control is detached before the new tool takes its control.
			if ( this.pagerInfo.Control != null )
				this.ToolbarsManager.ReparentControl( this.pagerInfo.Control, null, null );

	

			TaskPaneTool taskPaneTool = this.selectedTaskPaneTool as TaskPaneTool ?? this.selectedTaskPaneTool.UnderlyingTool as TaskPaneTool;

			if ( taskPaneTool != null )
				this.selectedTaskPaneTool.SetToolWithContainedControl( true, this.ToolbarsManager.GetToolbarDockArea( this ) );
		}
		#endregion // EnsureSelectedToolControlIsParented
		
		#region InitializeFrom
		/// <summary>
		/// Only the settings are copied. History and appearances stay with the source.
		/// </summary>
		internal override void InitializeFrom(UltraToolbarBase toolbar)
		{
			base.InitializeFrom (toolbar);

			UltraTaskPaneToolbar source = toolbar as UltraTaskPaneToolbar;

			if( null == source )
				return;

			this.dockedContentExtent						= source.dockedContentExtent;
			this.dockedContentExtentMin						= source.dockedContentExtentMin;
			this.dockedContentExtentMax						= source.dockedContentExtentMax;
			this.floatingContentSize						= source.floatingContentSize;
			// The keys, not the tool instances, are copied, so the clone resolves them against its
			// own tools.
			this.homeTaskPaneToolKey						= source.HomeTaskPaneToolKey;
			this.selectedTaskPaneToolKey					= source.SelectedTaskPaneToolKey;
			this.navigationButtonStyle						= source.navigationButtonStyle;
			this.allowResize								= source.allowResize;
			this.allowNavigationViaMenu						= source.allowNavigationViaMenu;
			this.showHomeButton								= source.showHomeButton;
			this.toolResizeMode								= source.toolResizeMode;
			this.floatingContentSizeMax						= source.floatingContentSizeMax;
			this.floatingContentSizeMin						= source.floatingContentSizeMin;

		}
		#endregion // InitializeFrom

		#region InternalSetNavigationMenuSettings

        /// <summary>
        /// Sets the Navigation Menu Settings.
        /// </summary>
        /// <param name="menuSettings"></param>
        internal void InternalSetNavigationMenuSettings(MenuSettings menuSettings)
		{
            // The settings are passed with false here, unlike the true used when restoring saved
            // settings in OnDeserialization.
            this.NavigationMenuTool.InternalSetMenuSettings(menuSettings, false);
		}
		#endregion // InternalSetNavigationMenuSettings

		#region IsToolDisplayedInNavigationArea
		/// <summary>
		/// True when the navigation tool sits in the navigation area rather than the header.
		/// </summary>
		internal bool IsToolDisplayedInNavigationArea(ToolBase tool)
		{
			// A merge placeholder is resolved to its underlying navigation tool. The tool is
			// expected to be a TaskPaneNavigationTool.
			TaskPaneNavigationTool navTool = ( tool is MdiMergePlaceholderTool ? tool.UnderlyingTool : tool ) as TaskPaneNavigationTool;

			switch( navTool.ToolType )
			{
				case TaskPaneNavigationToolType.Home:

					return !this.ShowHomeButtonInToolbar;
				case TaskPaneNavigationToolType.Back:
				case TaskPaneNavigationToolType.Forward:

					return !this.ShowNextPreviousButtonInToolbar;
				default:
					Debug.Fail("Unknown TaskPaneNavigationToolType in UltraTaskPaneToolbar.IsToolDisplayedInNavigationArea");
					return true;
			}
		}
		#endregion IsToolDisplayedInNavigationArea	

		#region OnPagerControlCreated

		/// <summary>
		/// Hooks the new content control's focus and disposal events.
		/// </summary>
		internal void OnPagerControlCreated(UltraPagerContentControl contentControl)
		{
			// The pager keeps the content control, and this toolbar tracks its focus and disposal.
			this.PagerInfo.ContentControl = contentControl;

			contentControl.Enter    += new EventHandler(OnPagerContentControlEnter);
			contentControl.Leave    += new EventHandler(OnPagerContentControlLeave);
			contentControl.Disposed	+= new EventHandler(OnPagerContentControlDisposed);
		}

		#endregion // OnPagerControlCreated

		#region OnTaskPaneToolClick

		/// <summary>
		/// Called when the TaskPaneTool is clicked.  Will select the tool as the currently selected tool.
		/// </summary>
		/// <param name="tool"></param>
		internal void OnTaskPaneToolClick( ToolBase tool )
		{
			// A click always activates the control, whether or not the toolbar is active.
			this.SetSelectedTaskPaneTool( tool, true, true );
		}

		#endregion OnTaskPaneToolClick

		#region ProcessNavigationButton

		/// <summary>
		/// Unknown button types select nothing.
		/// </summary>
		internal void ProcessNavigationButton(TaskPaneNavigationToolType toolType)
		{
			// Only an explicit Linear setting steps through the collection order. Default and
			// History both navigate by history.
			bool isLinear = this.NavigationButtonStyle == Win.UltraWinToolbars.NavigationButtonStyle.Linear;

			ToolBase tool = null;

			switch (toolType)
			{
				case TaskPaneNavigationToolType.Home:
					
					if ( this.CanNavigateToHomeTool )
						tool = this.homeTaskPaneTool;
					
					break;
				case TaskPaneNavigationToolType.Back:


					// In Linear mode the neighbour in collection order is selected and history is
					// not moved, though selecting it still adds a history entry.
					if ( isLinear )
					{
						// This might happen after a tool is removed.
						// 
						if ( null != this.SelectedTaskPaneTool )
							tool = this.Tools.GetPreviousTool( this.SelectedTaskPaneTool, true, true, false, false );	
						break;
					}
					if ( this.History.CanMoveBack )
					{
						// MoveBack is done before selecting. SetSelectedTaskPaneTool then sees
						// CurrentItem equal to the tool's key, so AddToHistory does not add a
						// duplicate and forward entries are kept.
						this.History.MoveBack();
						// This assumes the key in history still exists in Tools. Removals purge
						// history in OnBeforeToolRemovedFromCollection to keep this true.
						tool = this.Tools[History.CurrentItem];
					}
					else
						Debug.Fail("It shouldn't have been enabled");

					break;
				case TaskPaneNavigationToolType.Forward:
					if( isLinear )
					{
						// This might happen after a tool is removed.
						// 
						if ( null != this.SelectedTaskPaneTool )
							tool = this.Tools.GetNextTool( this.SelectedTaskPaneTool, true, true, false, false );	
						break;
					}
					if( this.History.CanMoveForward )
					{
						this.History.MoveForward();
						tool = this.Tools[History.CurrentItem];
					}
					break;
				default:
					Debug.Assert( false, "Unknown TaskPaneNavigationToolType in UltraTaskPaneToolbar.ProcessNavigationButton." );
					break;
			}

			if ( tool != null )
			{
                // Navigation uses allowCancel true, so a cancelled Before event leaves the
                // selection unchanged. The history position has already moved by this point.
                this.SetSelectedTaskPaneTool( tool, true, true );
            }
		}
		#endregion ProcessNavigationButton

        /// <summary>
        /// Creates the pager control on demand when asked and a dock area is available.
        /// </summary>
        internal void ReparentPagerControl(UltraToolbarsDockArea dockArea, bool createIfNull)
		{
			// In design mode parenting doesn't matter since we don't want to show the PagerControl content.
			//
			if( ToolbarsManager == null || ToolbarsManager.IsDesignMode )
				return;

			// Don't create a control without a dock area; it will be reparented with a valid dockArea later.
					createIfNull = dockArea == null ? false: createIfNull;
            UltraPagerContentControl c = this.PagerContentControl;
            if (null == c)
			{
                if (createIfNull)
                    c = ToolbarsManager.CreateToolbarPagerControl(this);

				// A null control won't be reparented
				//
				if ( null == c )
					return;
			}

			if ( null != dockArea )
				ToolbarsManager.ReparentControl( c, dockArea, null );


		}

		/// <summary>
		/// Resolves the Appearance for the navigation button area in the UltraTaskPaneToolbar.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
        internal void ResolveNavigationAreaAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Without a manager nothing is resolved and the appearance is left unchanged.
			UltraToolbarsManager mgr = this.ToolbarsManager;

			if( null == mgr )
				return;

			ResolutionOrderInfo resolutionOrderInfo  = StyleUtils.GetResolutionOrder( mgr );

			UIRole role = StyleUtils.GetRole(mgr, StyleUtils.Role.TaskPaneNavigationButtonArea);

			// The resolution order: application style before, then control settings, then style
			// after. Back colour from the colour table is used only if it is still unresolved.
			if( resolutionOrderInfo.UseStyleBefore )
				role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			if( resolutionOrderInfo.UseControlInfo )
			{
				if ( null != this.UnderlyingTaskPaneToolbar && 
					this.UnderlyingTaskPaneToolbar.HasNavigationButtonAreaAppearance )
				{
					this.UnderlyingTaskPaneToolbar.NavigationButtonAreaAppearance.MergeData( ref appearance, ref requestedProps );
				}

				if ( this.HasNavigationButtonAreaAppearance )
					this.NavigationButtonAreaAppearance.MergeData( ref appearance, ref requestedProps );
	
			}

			if( resolutionOrderInfo.UseStyleAfter )
				role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			MicrosoftColorTable msColors = mgr.MSColors;

			if ( null != msColors && 
				UltraToolbarsManager.ShouldSetAppearanceProperty( ref appearance, ref requestedProps,
				AppearancePropFlags.BackColor) )
			{
				appearance.BackColor = msColors.TaskPaneNavigationArea;

				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}

		/// <summary>
		/// Resolves the Appearance for the UltraTaskPaneToolbar.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
        internal void ResolveTaskPaneAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Without a manager nothing is resolved and the appearance is left unchanged.
			UltraToolbarsManager mgr = this.ToolbarsManager;

			if( null == mgr )
				return;

			ResolutionOrderInfo resolutionOrderInfo  = StyleUtils.GetResolutionOrder( mgr );


			UIRole role = this.UIRole;

			if( resolutionOrderInfo.UseStyleBefore )
				role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			if( resolutionOrderInfo.UseControlInfo )
			{
				if ( null != this.UnderlyingTaskPaneToolbar && 
					this.UnderlyingTaskPaneToolbar.HasAppearance )
				{
					this.UnderlyingTaskPaneToolbar.Appearance.MergeData( ref appearance, ref requestedProps );
				}

				if ( this.HasAppearance )
					this.Appearance.MergeData(ref appearance, ref requestedProps);
			}

			if( resolutionOrderInfo.UseStyleAfter )
				role.ResolveAppearance( ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal );

			// The back colour is always resolved here. It falls back through the colour table, the
			// OfficeXP menu colour, then the system control colour, and the flag is cleared once
			// set.
			if ( UltraToolbarsManager.ShouldSetAppearanceProperty( ref appearance, ref requestedProps,
				AppearancePropFlags.BackColor) )
			{
				MicrosoftColorTable msColors = this.ToolbarsManager.MSColors;
				if ( msColors != null )
					appearance.BackColor = msColors.TaskPaneContentArea;
				else
				{
					if (this.ToolbarsManager.StyleResolved == ToolbarStyle.OfficeXP)
						appearance.BackColor = Infragistics.Shared.XPItemColor.MenuDroppedBackColor;
					else
						appearance.BackColor = SystemColors.Control;
				}

				requestedProps &= ~AppearancePropFlags.BackColor;
			}
		}
		#endregion Internal

		#endregion Methods

		#region Overrides

		/// <summary>
		/// Called after deserialization of a component/toolbars instance has completed.
		/// </summary>
		/// <param name="sender">Object that raised the event.</param>
		protected virtual void OnDeserialization( object sender )
		{
		}

		#region CalculateFloatingWindowSize
		/// <summary>
		/// A floating size kept from an earlier float takes priority over the content settings.
		/// </summary>
		internal override Size CalculateFloatingWindowSize()
		{
			Size logicalSize = this.FloatingSize;
			
			// A stored floating size from a previous float is used as is. It is recalculated only
			// when none exists, which is why the FloatingContentSize setter clears it.
			if ( logicalSize.IsEmpty )
			{
				if ( this.floatingContentSize.IsEmpty )
				{
                    // With no content size set, a 200 x 350 default is used, clamped by any
                    // positive min and max. Example: max height 300 gives 200 x 300.
                    logicalSize = new Size(UltraTaskPaneToolbar.MaxHorizontalDockedMenuWidth, 350);

                    if (this.floatingContentSizeMax.Width > 0)
                        logicalSize.Width = Math.Min(logicalSize.Width, this.floatingContentSizeMax.Width);

                    if (this.floatingContentSizeMax.Height > 0)
                        logicalSize.Height = Math.Min(logicalSize.Height, this.floatingContentSizeMax.Height);

                    if (this.floatingContentSizeMin.Width > 0)
                        logicalSize.Width = Math.Max(logicalSize.Width, this.floatingContentSizeMin.Width);

                    if (this.floatingContentSizeMin.Height > 0)
                        logicalSize.Height = Math.Max(logicalSize.Height, this.floatingContentSizeMin.Height);
				}
				else
					logicalSize = this.floatingContentSize;

				// Make sure there is enough room for the header and navigation button areas.
				//
                logicalSize = this.CalculateFloatingSizeHelper(logicalSize);

			}

			return logicalSize;
		}
		#endregion // CalculateFloatingWindowSize

		#region GetMinimumFloatingSize
		/// <summary>
		/// The smallest outer size of the floating window.
		/// </summary>
		internal override Size GetMinimumFloatingSize()
		{
			// The minimum is built from the content minimum, not from the current size.
			Size minimumSize = this.FloatingContentSizeMin;

			// The extra 8 and 6 pixels are added on top of the content minimum plus the header,
			// for the floating window frame around it.
			minimumSize.Height += this.HeaderAreaHeight;

			minimumSize.Width = Math.Max(minimumSize.Width, this.MinimumHeaderToolbarWidth);
			minimumSize.Height += 8;
			minimumSize.Width += 6;		
			return minimumSize;
		}
		#endregion // GetMinimumFloatingSize

		#region Height

		/// <summary>
		/// Indicates the height of the TaskPaneToolbar.
		/// </summary>
		[ Browsable( false )]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int Height
		{
			get
			{
				// Every docked or floating position reports the full extent including splitter and
				// header; 100 is the fallback for any other position.
				switch (this.DockedPosition)
				{
					case DockedPosition.Top:
					case DockedPosition.Bottom:
					case DockedPosition.Left:
					case DockedPosition.Right:
					case DockedPosition.Floating:
						return this.ActualDockedExtent;
					default:
						return 100;
				}
			}
		}
		#endregion // Height

		#region Initialize
		/// <summary>
		/// The base is initialized first so the manager is available below.
		/// </summary>
		internal override void Initialize( object owner )
		{
			base.Initialize(owner);

			if (null != this.ToolbarsManager)
			{
				// Deserialized holders are attached to the manager's shared appearances
				// collection, so they resolve against it.
				if ( this.appearanceHolder != null )
					this.appearanceHolder.Collection = this.ToolbarsManager.Appearances;

				if ( this.activeCaptionAppearanceHolder != null )
					this.activeCaptionAppearanceHolder.Collection = this.ToolbarsManager.Appearances;

				if ( this.hotTrackScrollButtonAppearanceHolder != null )
					this.hotTrackScrollButtonAppearanceHolder.Collection = this.ToolbarsManager.Appearances;

				if ( this.scrollButtonAppearanceHolder != null )
					this.scrollButtonAppearanceHolder.Collection = this.ToolbarsManager.Appearances;

				if ( this.navigationButtonAreaAppearanceHolder != null )
					this.navigationButtonAreaAppearanceHolder.Collection = this.ToolbarsManager.Appearances;
			}

			// Initialize the tools being referred to.
			//
			this.InitializeSerializedToolsFromKey( );
            this.VerifyNavigateButtonState();
		}
		#endregion // Initialize

		#region InternalSetFloatingSize
		/// <summary>
		/// Keeps the content size in step with the floating size.
		/// </summary>
		internal override void InternalSetFloatingSize(Size size)
		{
			if ( null != this.ToolbarsManager )
			{
				// Store the size of the content area, without the header.
				Size thisSize = size;
				// Only the content part is stored, matching FloatingContentSize. This uses the
				// header toolbar height, not the full header area, so the navigation area height
				// stays in the stored content height.
				thisSize.Height = Math.Max(0, thisSize.Height - this.HeaderToolbarHeight);
				this.floatingContentSize = thisSize;
			}

			base.InternalSetFloatingSize (size);
		}
		#endregion // InternalSetFloatingSize

		#region InternalSetToolbarSettings
		/// <summary>
		/// The header toolbar, if already created, follows this toolbar's settings.
		/// </summary>
		internal override void InternalSetToolbarSettings(ToolbarSettings settings)
		{
			base.InternalSetToolbarSettings (settings);

			if ( this.headerToolbar != null )
				this.headerToolbar.InternalSetToolbarSettings( settings );
		}
		#endregion // InternalSetToolbarSettings

		#region IsTaskPaneToolbar

        /// <summary>
        /// Always true for this class.
        /// </summary>
        internal sealed override bool IsTaskPaneToolbar
        {
            // This marks the toolbar as a task pane for code that checks toolbar kind.
            get { return true; }
        }
		#endregion // IsTaskPaneToolbar
		
		#region MergeWithChildToolbar

		internal override void MergeWithChildToolbar( UltraToolbar childToolbar )
		{
			// Only a merge toolbar takes the child's menu settings; the base merge runs afterwards
			// in every case.
			if( this.IsMdiMergeToolbar )
			{
                // The child may not be a task pane toolbar, in which case no settings are taken.
                UltraTaskPaneToolbar childTaskPaneToolbar = childToolbar as UltraTaskPaneToolbar;

                if (childTaskPaneToolbar != null)
					this.InternalSetNavigationMenuSettings( childTaskPaneToolbar.NavigationMenuSettings );
			}

			base.MergeWithChildToolbar( childToolbar );
		}
		#endregion // MergeWithChildToolbar

		#region MinimumWidth

		/// <summary>
		/// The smallest width the toolbar can take.
		/// </summary>
		internal override int MinimumWidth
		{
			get
			{
                // The width is the larger of the header minimum and the navigation area when that
                // is shown.
                int minWidth = this.MinimumHeaderToolbarWidth;

				if (this.ShowNavigationArea)
					minWidth = Math.Max(minWidth, this.NavigationAreaWidth);

				return minWidth;
			}
		}
		#endregion // MinimumWidth

		#region OnAddedToCollection

		/// <summary>
		/// Called after the TaskPaneToolbar has been added to a collection.
		/// </summary>
		/// <param name="primaryCollection">The collection that this TaskPaneToolbar was added to.</param>
		protected override void OnAddedToCollection( KeyedSubObjectsCollectionBase primaryCollection )
		{
			base.OnAddedToCollection( primaryCollection );

			// The serialized keys are resolved only when added to the primary collection, not to
			// any other collection that also holds this toolbar.
			if ( this.PrimaryCollection == primaryCollection )
			{
				// Initialize the tools being referred to.
				//
				this.InitializeSerializedToolsFromKey( );

                // The buttons are refreshed with the newly resolved home and selected tools.
                this.VerifyNavigateButtonState();

            }
		}

		#endregion // OnAddedToCollection

		#region OnAfterMdiMergeChildTools

		/// <summary>
		/// Runs after the child's tools are merged in.
		/// </summary>
		internal override void OnAfterMdiMergeChildTools( )
		{
			base.OnAfterMdiMergeChildTools( );

			// Restore the selected and home tools after the Mdi merge has been performed.
			//
            this.SetSelectedTaskPaneTool( this.FindTaskPaneToolHelper( null, this.History.CurrentItem, false ), false );
			this.HomeTaskPaneTool = this.FindTaskPaneToolHelper( null, this.HomeTaskPaneToolKey, false );

            // The buttons reflect the restored history and home tool.
            this.VerifyNavigateButtonState();
        }

		#endregion // OnAfterMdiMergeChildTools

		#region OnAfterMdiMergeDisconnect

		/// <summary>
		/// The buttons are refreshed after the base class disconnects the merge.
		/// </summary>
		internal override void OnAfterMdiMergeDisconnect( )
		{
			base.OnAfterMdiMergeDisconnect( );

            this.VerifyNavigateButtonState();

        }

		#endregion // OnAfterMdiMergeDisconnect

		#region OnAfterSetUnderlyingToolbar
		/// <summary>
		/// Runs after the underlying toolbar is set or cleared.
		/// </summary>
		internal override void OnAfterSetUnderlyingToolbar()
		{
			base.OnAfterSetUnderlyingToolbar ();

			// Once unbound from the underlying toolbar, a merge toolbar drops the settings it took
			// from the child.
			if ( null == this.UnderlyingToolbar && this.IsMdiMergeToolbar )
				this.InternalSetNavigationMenuSettings(null);

		}
		#endregion // OnAfterSetUnderlyingToolbar

		#region OnBeforeMdiMerge
		/// <summary>
		/// Runs before the merge and swaps the live history.
		/// </summary>
		internal override void OnBeforeMdiMerge( )
		{
			base.OnBeforeMdiMerge( );

			// The merged-state history is cloned from the current history only the first time.
			// Later merges reuse the snapshot so navigation done while merged carries over between
			// merges.
			if ( this.snapShotMdiMergedHistoryList == null)
				this.snapShotMdiMergedHistoryList = this.History.Clone() as HistoryList;

			// The normal history is kept aside and the merged snapshot becomes the live one.
			// OnBeforeMdiMergeDisconnect swaps them back, so these two steps must stay paired.
			this.snapShotNonMdiMergeHistoryList = this.History;
			this.history = this.snapShotMdiMergedHistoryList;
		}

		#endregion // OnBeforeMdiMerge

		#region OnBeforeMdiMergeDisconnect

		/// <summary>
		/// Runs before the merge ends and restores the live history.
		/// </summary>
		internal override void OnBeforeMdiMergeDisconnect( )
		{
			base.OnBeforeMdiMergeDisconnect( );

			// Restore the history from before the merge
			this.history = this.snapShotNonMdiMergeHistoryList;

			// Restore the selected and home tools, ignoring the merge placeholders.
			//
            this.SetSelectedTaskPaneTool( this.FindTaskPaneToolHelper( null, this.History.CurrentItem, true ), false );			
			this.HomeTaskPaneTool = this.FindTaskPaneToolHelper( null, this.HomeTaskPaneToolKey, true );

            // The buttons reflect the restored non-merged history.
            this.VerifyNavigateButtonState();
		}

		#endregion // OnBeforeMdiMergeDisconnect

		#region OnBeforeSetUnderlyingToolbar
		/// <summary>
		/// Runs before the underlying toolbar changes.
		/// </summary>
		internal override void OnBeforeSetUnderlyingToolbar()
		{
			// Nothing is released when there is no underlying toolbar.
			base.OnBeforeSetUnderlyingToolbar ();
			
			if ( null == this.UnderlyingToolbar )
				return;

			// The header settings are cleared while this toolbar is bound to an underlying
			// toolbar.
			this.HeaderToolbar.InternalSetToolbarSettings( null );

			UltraTaskPaneToolbar taskPaneToolbar = this.UnderlyingToolbar as UltraTaskPaneToolbar;
			// The menu settings object can be shared with the underlying toolbar. It is released
			// here so that changes to one toolbar do not change the other.
			if( null != taskPaneToolbar && this.NavigationMenuSettings == taskPaneToolbar.NavigationMenuSettings )
			{
				// The menu settings object is shared with the underlying toolbar, so
				// release it; otherwise changes to one toolbar would change the other.
				this.InternalSetNavigationMenuSettings( null );
			}

		}
		#endregion // OnBeforeSetUnderlyingToolbar
		
		#region OnBeforeToolRemovedFromCollection

		// When the selected or home tool is removed, another tool takes its place.
		//
		internal override void OnBeforeToolRemovedFromCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
            // Remove the tool from the History 
            this.History.Remove(tool.Key, true);

            // History is purged first, so CurrentItem below already reflects the removal and never
            // names the tool being removed.
            if ( tool == this.SelectedTaskPaneTool )
			{
                // The removed tool is passed as the tool to ignore, so it cannot be picked again
                // while it is still in the collection. The call is made with allowCancel false
                // because the selection must not stay on a removed tool.
                ToolBase newTool = this.FindTaskPaneToolHelper(tool, history.CurrentItem, false);
				this.SetSelectedTaskPaneTool(newTool, false);
			}

            if ( tool == this.HomeTaskPaneTool )
			{
				// No preferred key is given for the home tool: the first other visible tool
				// becomes home, or null if none remains.
				ToolBase newTool = this.FindTaskPaneToolHelper( tool, null, false );
				this.HomeTaskPaneTool = newTool;
			}

			// The base call runs last, so the replacement selection is made while the tool is
			// still in the collection.
			base.OnBeforeToolRemovedFromCollection( tool, toolsCollection );
		}

		#endregion // OnBeforeToolRemovedFromCollection

		#region OnDispose

		/// <summary>
		/// Disposes off the control.
		/// </summary>
		protected override void OnDispose()
		{
            // Handlers are detached from every holder and lazily created child before disposal, so
            // no callbacks reach a disposed toolbar.
            this.DisposeAppearanceHolder(ref this.activeCaptionAppearanceHolder);
			this.DisposeAppearanceHolder( ref this.appearanceHolder );
            this.DisposeAppearanceHolder(ref this.hotTrackScrollButtonAppearanceHolder);
            this.DisposeAppearanceHolder(ref this.navigationButtonAreaAppearanceHolder);
            this.DisposeAppearanceHolder(ref this.scrollButtonAppearanceHolder);

			if (this.pagerInfo != null)
			{
				this.pagerInfo.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

				// Unhook events
				this.pagerInfo.PositionInfoChanged			-= new EventHandler(OnPagerPositionChanged);
				this.pagerInfo.Scrolling					-= new CancelEventHandler(OnPagerScrolling);
                this.pagerInfo.PagerControlResize -= new PagerControlResizeEventHandler(this.OnPagerInitializeControlSize);
				this.pagerInfo.PaintContentArea				-= new PaintEventHandler(OnPagerContentAreaPaint);

				this.pagerInfo.Dispose();
				this.pagerInfo = null;
			}

			if( this.closeButtonTool != null )
			{
				this.closeButtonTool.Dispose();
				this.closeButtonTool = null;
			}

			if( this.navigateHomeTool != null )
			{
				this.navigateHomeTool.Dispose();
				this.navigateHomeTool = null;
			}

			if ( this.navigatePreviousTool != null )
			{
				this.navigatePreviousTool.Dispose();
				this.navigatePreviousTool = null;
			}

			if ( this.navigateNextTool != null )
			{
				this.navigateNextTool.Dispose();
				this.navigateNextTool = null;
			}

			if( this.headerToolbar != null )
			{
				this.headerToolbar.Dispose();
				this.headerToolbar = null;
			}

			// The tool references are cleared without events, because the tools belong to the
			// collection, not to this toolbar.
			this.homeTaskPaneTool = null;
			this.selectedTaskPaneTool = null;

			base.OnDispose();
		}

        #endregion OnDispose

        #region OnObjectPropChanged
        /// <summary>
        /// Dock position changes update the menu width limit before the base handling runs.
        /// </summary>
        protected override void OnObjectPropChanged(PropChangeInfo propChange)
        {

            if (propChange.PropId is PropertyIds)
            {
                switch ((PropertyIds)propChange.PropId)
                {
                    case PropertyIds.DockedPosition:
                        {
                            // Constrain the menu width only when docked above or below the content.
                            DockedPosition position = this.DockedPosition;
                            // The 200-pixel cap applies only when docked Top or Bottom; other
                            // positions drop it. This keeps the cap set at creation in step with
                            // the current dock position.
                            if (position == DockedPosition.Top || position == DockedPosition.Bottom)
                                this.NavigationMenuTool.SharedProps.MaxWidth = UltraTaskPaneToolbar.MaxHorizontalDockedMenuWidth;
                            else
                                this.NavigationMenuTool.SharedProps.ResetMaxWidth();

                            break;
                        }
                }
            }

            base.OnObjectPropChanged(propChange);

        } // OnObjectPropChanged
		#endregion OnObjectPropChanged

		#region OnResizeBegin
		/// <summary>
		/// Caches the header metrics for the length of the resize.
		/// </summary>
		internal override void OnResizeBegin()
		{
            // Both header metrics are captured once at the start of a resize, and OnResizeEnd
            // resets them to zero.
            this.cachedHeaderHeight = this.HeaderToolbarHeight;
			this.cachedMinimumHeaderWidth = this.CalculateMinimumHeaderToolbarWidth();

			base.OnResizeBegin ();
		}

		#endregion // OnResizeBegin

		#region OnResizeEnd
		/// <summary>
		/// The caches are cleared so normal measurement resumes after a resize.
		/// </summary>
		internal override void OnResizeEnd()
		{
			this.cachedMinimumHeaderWidth = UltraTaskPaneToolbar.CachedValueIsNotSet;
			this.cachedHeaderHeight = UltraTaskPaneToolbar.CachedValueIsNotSet;

			base.OnResizeEnd ();
		}

		#endregion // OnResizeEnd

		#region OnSubObjectPropChanged
		/// <summary>
		/// Called when a sub object's property has changed.
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// Menu settings changes are re-raised under the toolbar's own id. Other changes from
			// the header tools and the pager are swallowed so that internal layout changes do not
			// reach listeners.
			if ( propChange.Source == this.navigationMenuTool && (PropertyIds) propChange.PropId == PropertyIds.MenuSettings )
			{
				// The original change is passed on, so listeners can see which setting changed.
				this.NotifyPropChange( PropertyIds.TaskPaneToolbarNavigationMenuSettings, propChange );
				return;
			}
			else if ( propChange.Source == this.headerToolbar || 
				propChange.Source == this.navigationMenuTool || 
				propChange.Source == this.navigationLabelTool )
			{
				return;
			}
			else if (propChange.Source == this.pagerInfo)
			{
				// Changes from the pager (for example when it is scrolled) are not forwarded.
				return;
			}
			else if ( this.HasAppearance && propChange.Source == this.appearanceHolder.RootAppearance )
			{
				this.NotifyPropChange(PropertyIds.Appearance, propChange);
				return;
			}
			else if ( this.HasActiveCaptionAppearance && propChange.Source == this.activeCaptionAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange(PropertyIds.ActiveCaptionAppearance, propChange);
				return;
			}
			else if (this.HasNavigationButtonAreaAppearance && propChange.Source == this.navigationButtonAreaAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange(PropertyIds.NavigationButtonAreaAppearance, propChange);
				return;
			}
			else if ( this.HasScrollButtonAppearance && propChange.Source == this.scrollButtonAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange(PropertyIds.ScrollButtonAppearance, propChange);
				return;
			}
			else if ( this.HasHotTrackScrollButtonAppearance && propChange.Source == this.hotTrackScrollButtonAppearanceHolder.RootAppearance )
			{
				this.NotifyPropChange(PropertyIds.HotTrackScrollButtonAppearance, propChange);
				return;
			}
			else
				base.OnSubObjectPropChanged (propChange);
		}
		#endregion // OnSubObjectPropChanged

		#region OnToolAddedToCollection

		// The first tool added becomes the selected and the home tool.
		//
		internal override void OnToolAddedToCollection( ToolBase tool, ToolsCollectionBase toolsCollection )
		{
			// Without a manager nothing is chosen. A selection made this way would not be
			// validated or recorded.
			if ( null != this.ToolbarsManager )
			{
                // This goes through the public setter, so the Before event can cancel it and leave
                // the selection null.
                if ( null == this.SelectedTaskPaneTool )
					this.SelectedTaskPaneTool = tool;

				if ( null == this.HomeTaskPaneTool )
					this.HomeTaskPaneTool = tool;
			}

			base.OnToolAddedToCollection( tool, toolsCollection );
		}

		#endregion // OnToolAddedToCollection

		#region OnUnderlyingToolbarPropChanged

		/// <summary>
		/// Copies changed settings from the underlying task pane toolbar.
		/// </summary>
		internal override void OnUnderlyingToolbarPropChanged( PropChangeInfo propChangeInfo )
		{
			// Forwarding waits until the manager has finished initializing. Each property is
			// copied only from another task pane toolbar; other sources fall through to no action.
			if ( null == this.ToolbarsManager || ! this.ToolbarsManager.Initialized )
				return;

		    if ( ! ( propChangeInfo.Source is UltraToolbar ) )
                return;

		    UltraTaskPaneToolbar source = propChangeInfo.Source as UltraTaskPaneToolbar;

			switch ( (PropertyIds) propChangeInfo.PropId )
			{
				case PropertyIds.AllowResize: 
					{
						if ( source == null )
							return;

						this.AllowResize = source.AllowResize;
						return;
					}
				case PropertyIds.DockedContentExtent: 
					{
						if ( source == null )
							return;

						this.DockedContentExtent = source.DockedContentExtent;
						return;					
					}
				case PropertyIds.DockedContentExtentMin: 
					{
						if ( source == null )
							return;

						this.DockedContentExtentMin = source.DockedContentExtentMin;
						return;					
					}
				case PropertyIds.DockedContentExtentMax: 
					{
						if ( source == null )
							return;

						this.DockedContentExtentMax = source.DockedContentExtentMax;
						return;					
					}
				case PropertyIds.FloatingContentSizeMax: 
					{
						if ( source == null )
							return;

						this.FloatingContentSizeMax = source.FloatingContentSizeMax;
						return;					
					}
				case PropertyIds.FloatingContentSizeMin: 
					{
						if ( source == null )
							return;

						this.FloatingContentSizeMin = source.FloatingContentSizeMin;
						return;					
					}
				case PropertyIds.FloatingContentSize: 
					{
						if ( source == null )
							return;

						this.FloatingContentSize = source.FloatingContentSize;
						return;					
					}
				case PropertyIds.ShowHomeButton: 
					{
						if ( null == source )
							return;

                        this.ShowHomeButton = source.ShowHomeButton;

                        return; 
					}
				case PropertyIds.NavigationButtonStyle: 
					{
						if ( null == source )
							return;

						this.NavigationButtonStyle = source.NavigationButtonStyle;

						return;
					}
				case PropertyIds.SelectedTaskPaneToolKey: 
					{
						if ( source == null )
							return;

						// The keys are copied, not the tools, so they resolve against this
						// toolbar's own tools through InitializeSerializedToolsFromKey.
						this.SelectedTaskPaneToolKey = source.SelectedTaskPaneToolKey;
						return;					
					}
				case PropertyIds.HomeTaskPaneToolKey: 
					{
						if ( source == null )
							return;

						this.HomeTaskPaneToolKey = source.HomeTaskPaneToolKey;
						return;					
					}
			}

			base.OnUnderlyingToolbarPropChanged( propChangeInfo );
		}

		#endregion // OnUnderlyingToolbarPropChanged

		#region Reset
		/// <summary>
		/// Resets appearance and behavior properties
		/// </summary>
		public override void Reset()
		{
			base.Reset ();
			
			this.ResetAppearance();

            this.ResetNavigationButtonAreaAppearance();
            this.ResetActiveCaptionAppearance();
            this.ResetScrollButtonAppearance();
            this.ResetHotTrackScrollButtonAppearance();

			this.ResetAllowResize();

			this.ResetDockedContentExtent();
			this.ResetDockedContentExtentMin();
			this.ResetDockedContentExtentMax();

			this.ResetFloatingContentSize();
			this.ResetFloatingContentSizeMin();
			this.ResetFloatingContentSizeMax();

			this.ResetNavigationButtonStyle();
			this.ResetNavigationMenuSettings();
			this.ResetShowHomeButton();

			this.ResetToolResizeMode();

			this.ResetAllowNavigationViaMenu();
		}
		#endregion // Reset

		#region ShouldSerialize

		/// <summary>
		/// Returns true if any of the persistable properties have been changed
		/// </summary>
		/// <returns>True if changed from installed settings</returns>
        public override bool ShouldSerialize()
        {
            // True if any task pane property differs from its default. Only when none does is the
            // base toolbar consulted.
            if ( !this.ShouldSerializeAppearance() &&
                !this.ShouldSerializeNavigationButtonAreaAppearance() &&
                !this.ShouldSerializeActiveCaptionAppearance() &&
                !this.ShouldSerializeScrollButtonAppearance() &&
                !this.ShouldSerializeHotTrackScrollButtonAppearance() &&
                !this.ShouldSerializeAllowResize() &&
                !this.ShouldSerializeDockedContentExtent() &&
                !this.ShouldSerializeDockedContentExtentMax() &&
                !this.ShouldSerializeDockedContentExtentMin() &&
                !this.ShouldSerializeNavigationButtonStyle() &&
                !this.ShouldSerializeNavigationMenuSettings() &&
                !this.ShouldSerializeShowHomeButton() &&
                !this.ShouldSerializeToolResizeMode() &&
                !this.ShouldSerializeAllowNavigationViaMenu() &&
                !this.ShouldSerializeFloatingContentSize() &&
                !this.ShouldSerializeFloatingContentSizeMax() &&
                !this.ShouldSerializeFloatingContentSizeMin() )
            {
                return base.ShouldSerialize();
            }

            return true;
        }

        #endregion // ShouldSerialize

		#endregion // Overrides

		#region Properties

			#region Overrides

        #region ShowFloatingWindowCaption

        // Not relevant to UltraTaskPaneToolbar.
        internal override bool ShowFloatingWindowCaption
        {
            // A floating task pane shows no window caption.
            get	{ return false;	}
        }

        #endregion //ShowFloatingWindowCaption

        #region Width

        /// <summary>
		/// Indicates the width of the TaskPaneToolbar. This is always zero.
		/// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int Width
		{
			// Width is fixed at 0. The extent across the dock is reported by Height.
			get { return 0; }
		}

        #endregion //Width

        #region UIElementType

        /// <summary>
        /// The UI element type used to draw this toolbar.
        /// </summary>
        internal override Type UIElementType
		{
			get
			{
				// The task pane is drawn by its own UI element type.
				return typeof(TaskPaneToolbarUIElement);
			}
		}

		#endregion // UIElementType

		#region UIRole
		/// <summary>
		/// Returns the role used to resolve the appearance of the TaskPaneToolbar.
		/// </summary>
		public override UIRole UIRole
		{
			get
			{
				// Appearance resolution uses the TaskPane role.
				return StyleUtils.GetRole( ToolbarsManager, StyleUtils.Role.TaskPane );
			}
		}

		#endregion UIRole
			#endregion // Overrides

		#endregion // Properties

		#region IToolsCollection Members
		/// <summary>
		/// Placeholders can share keys with the tools they stand for.
		/// </summary>
		AllowDuplicates IToolsCollectionOwner.AllowDuplicateKeysInCollection(ToolsCollectionBase toolsCollection)
		{
			// Duplicate keys are allowed only for MDI merge placeholders.
			return AllowDuplicates.AllowMergePlaceholderDuplicates;
		}

		/// <summary>
		/// Restricts the tools this toolbar accepts.
		/// </summary>
		bool IToolsCollectionOwner.CanAddTool(ToolBase tool, ToolsCollectionBase toolsCollection)
		{	
			// Only task pane tools and merge placeholders may be added to this toolbar.
			if ( tool is TaskPaneTool || tool is MdiMergePlaceholderTool ) 
				return true;

			return false;
		}

        #region UIAutomation

        /// <summary>
        /// Creates the automation stub appropriate for the toolbar.
        /// </summary>
        /// <param name="element">The automation element.</param>
        /// <returns>
        /// The UIA stub for the element.
        /// </returns>
        protected override UltraToolbarBase.UltraToolbarBaseUiaProviderStub CreateUIAutomationStub(UIElement element)
        {
            // use our base toolbar element
            if ( null != element )
                element = element.GetDescendant(typeof(ToolbarUIElement));

            return new UltraTaskPaneToolbarUiaProviderStub(element);
        }

        #endregion //UIAutomation
        #endregion

        #region HistoryList

        /// <summary>
        /// Keeps the keys of the tools that were selected, in order, with a current position.
        /// </summary>
        [Serializable()]
        internal class HistoryList : ICloneable, ISerializable
        {
            #region Member Variables

            /// <summary>
            /// A position of -1 means no item is current; count 0 and maxDepth 0 (no limit)
            /// describe a fresh history.
            /// </summary>
            private const int PositionDefault = -1;
            private const int CountDefault = 0;
            private const int MaxDepthDefault = 0;
            private const int DefaultCapacity = 16;

            private string[] items;
            private int count = CountDefault;
            private int maxDepth = MaxDepthDefault;
            private int position = PositionDefault;

            #endregion //Member Variables

            #region Constructors

            /// <summary>
            /// The default capacity is 16 slots.
            /// </summary>
            internal HistoryList() : this( DefaultCapacity )
            {
            }

            /// <summary>
            /// A capacity of zero or less falls back to 16 slots.
            /// </summary>
            internal HistoryList( int capacity )
            {
                this.Capacity = capacity;
            }

            /// <summary>
            /// Deserialization constructor
            /// </summary>
            protected HistoryList( SerializationInfo info, StreamingContext context )
            {
                SerializationInfoEnumerator en = info.GetEnumerator();

                while ( en.MoveNext() )
                {
                    SerializationEntry entry = en.Current;

                    switch ( entry.Name )
                    {
                        case "Items":
                            this.items = ( string[] ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( string[] ), this.items );
                            // Unknown entry names are ignored.
                            break;

                        case "MaxDepth":
                            this.maxDepth = ( int ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( int ), this.maxDepth );
                            break;

                        case "Count":
                            this.count = ( int ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( int ), this.count );
                            break;

                        case "Position":
                            this.position = ( int ) Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof( int ), this.position );
                            break;
                    }
                }

                // An older stream may not include Items; an array is always created so that
                // Capacity, Add and Clone can index it.
                if ( this.items == null )
                    this.items = new string[ DefaultCapacity ];
            }

            #endregion //Constructors

            #region Properties

            /// <summary>
            /// True once a second entry exists and the cursor is not at the oldest.
            /// </summary>
            public bool CanMoveBack
            {
                // Index 0 is the oldest entry, so moving back needs a position of at least 1.
                get { return this.position > 0; }
            }

            public bool CanMoveForward
            {
                // With position -1 and count 0 this is -1 < -1, which is false, so an empty
                // history cannot move forward.
                get { return this.position < this.count - 1; }
            }

            /// <summary>
            /// The capacity is the length of the backing array, including empty slots.
            /// </summary>
            public int Capacity
            {
                get { return this.items.Length; }
                set
                {
                    if ( this.items != null && value == this.items.Length )
                        return;

                    // Shrinking below the number of stored items would lose history, so it is
                    // rejected.
                    if ( value < this.count )
                        throw new ArgumentOutOfRangeException();

                    // A capacity of zero or less falls back to the default size instead of
                    // creating an empty array. This keeps Items non-empty and keeps the
                    // Length-based growth in EnsureCapacity meaningful.
                    if ( value > 0 )
                    {
                        string[] newItems = new string[ value ];

                        // Only the live part of the array is copied; slots beyond count are left
                        // null.
                        if ( this.count > 0 )
                            Array.Copy( this.items, 0, newItems, 0, this.count );

                        this.items = newItems;
                        return;
                    }

                    this.items = new string[ DefaultCapacity ];
                }
            }

            /// <summary>
            /// The number of live entries, which may be smaller than Capacity.
            /// </summary>
            public int Count
            {
                get { return this.count; }
            }

            public string CurrentItem
            {
                get
                {
                    // The position is -1 until the first Add, so an empty history reports no
                    // current key.
                    if ( this.position >= 0 )
                        return this.items[ this.position ];

                    return null;
                }
            }

            public int MaxDepth
            {
                get { return this.maxDepth; }
                // Negative depths are rejected, and 0 removes the limit. Lowering the depth trims
                // the history immediately.
                set
                {
                    if ( value < 0 )
                        throw new ArgumentOutOfRangeException();

                    this.maxDepth = value;
                    this.EnforceMaxDepth();
                }
            }

            #endregion //Properties

            #region Methods

            /// <summary>
            /// Returns the new position, which is the index of the added key.
            /// </summary>
            public int Add( string item )
            {
                // Growth is needed only when the cursor sits on the last item and the array is
                // full. In every other case there is room at position + 1, either as free slots or
                // as forward items about to be dropped.
                if ( this.position == this.count - 1 && this.count == this.items.Length )
                {
                    this.EnsureCapacity( this.count + 1 );
                }
                else if ( this.position < this.count - 1 )
                {
                    // Adding after moving back drops the forward items.
                    Array.Clear( this.items, this.position + 1, this.count - 1 - this.position );
                    this.count = this.position + 1;
                }

                // After this step the new item is always the last entry and the current one, so
                // CanMoveForward becomes false.
                this.position++;
                this.count = this.position + 1;
                this.items[ this.position ] = item;

                // The depth limit is applied after the add, so an add can push the oldest entries
                // off the front.
                this.EnforceMaxDepth();

                return this.position;
            }

            /// <summary>
            /// The position is left as is. Only the stored items and the count are cleared.
            /// </summary>
            public void Clear()
            {
                Array.Clear( this.items, 0, this.count );
                this.count = 0;
            }

            /// <summary>
            /// The copy is independent of this list.
            /// </summary>
            public object Clone()
            {
                // The array is cloned rather than shared, so the snapshot taken before an MDI
                // merge is not changed by navigation during the merge.
                HistoryList clone = new HistoryList();
                clone.items = ( string[] ) this.items.Clone();
                clone.count = this.count;
                clone.maxDepth = this.maxDepth;
                clone.position = this.position;
                return clone;
            }

            /// <summary>
            /// Keeps at most maxDepth entries around the cursor.
            /// </summary>
            private void EnforceMaxDepth()
            {
                // A maxDepth of zero means no limit. Nothing needs trimming while count is at or
                // below the limit.
                if ( this.maxDepth == 0 || this.maxDepth >= this.count )
                    return;

                // The oldest entries are dropped first, but never past the current position, so
                // the current item survives the trim. Example: count 10, maxDepth 4, position 9
                // gives excess 6 and start 6, so items 6..9 are kept and position becomes 3.
                int excess = this.count - this.maxDepth;
                // If the cursor is near the front (position 2, excess 6), start is 2. Items 2..5
                // are kept, the cursor lands on index 0, and newer entries beyond the depth are
                // lost instead.
                int start = Math.Min( this.position, excess );

                string[] newItems = new string[ this.maxDepth ];
                // The copy length is bounded by both the depth and the items left after start, so
                // it never reads past count.
                Array.Copy( this.items, start, newItems, 0, Math.Min( this.maxDepth, this.count - start ) );

                // The position shifts by the same amount as the array origin, so it keeps pointing
                // at the same key.
                this.position -= start;
                this.items = newItems;
                this.count = this.maxDepth;
            }

            /// <summary>
            /// Grows only when the array is smaller than min.
            /// </summary>
            private void EnsureCapacity( int min )
            {
                if ( this.items.Length >= min )
                    return;

                // The capacity doubles, or falls back to the default when the array is empty. It
                // never drops below the requested minimum. Example: 16 slots and min 17 gives 32.
                int newCapacity = this.items.Length != 0 ? this.items.Length * 2 : DefaultCapacity;

                if ( newCapacity < min )
                    newCapacity = min;

                this.Capacity = newCapacity;
            }

            /// <summary>
            /// These are no-ops at either end, so calling them past the limits is harmless.
            /// </summary>
            public void MoveBack()
            {
                if ( this.position > 0 )
                    this.position--;
            }

            /// <summary>
            /// Moves toward newer entries.
            /// </summary>
            public void MoveForward()
            {
                if ( this.position < this.count - 1 )
                    this.position++;
            }

            /// <summary>
            /// The capacity shrinks to count. For an empty list this falls back to the default
            /// size.
            /// </summary>
            public void TrimToSize()
            {
                this.Capacity = this.count;
            }

            /// <summary>
            /// The array is compacted in place: newIndex is the write slot and i is the read slot.
            /// Items matching text are removed. When requested, an item equal to the last kept one
            /// is also removed, so removing B from A,B,A,C gives A,C rather than A,A,C.
            /// </summary>
            public void Remove( string text, bool removeDuplicateConsecutiveItems )
            {
                if ( this.count == 0 )
                    return;

                int newIndex = 0;

                for ( int i = 0; i < this.count; i++ )
                {
                    bool remove = this.items[ i ] == text;

                    // The comparison is against the last kept item, not the previous raw item, so
                    // runs that become adjacent only after a removal are also collapsed.
                    if ( !remove && removeDuplicateConsecutiveItems && newIndex > 0 )
                        remove = this.items[ newIndex - 1 ] == this.items[ i ];

                    if ( remove )
                    {
                        this.items[ i ] = null;

                        // If the current item is removed, the cursor moves to the slot where the
                        // next kept item will land. If nothing follows it, the clamp after the
                        // loop moves it back to the last kept item.
                        if ( this.position == i )
                            this.position = newIndex;
                    }
                    else
                    {
                        if ( i != newIndex )
                            this.items[ newIndex ] = this.items[ i ];

                        // When a kept item moves down, the cursor follows it to its new index.
                        if ( this.position == i )
                            this.position = newIndex;

                        newIndex++;
                    }
                }

                this.count = newIndex;

                // This clamp handles a removed current item at the tail. When every item is
                // removed, count is 0 and the position becomes -1, so CurrentItem returns null.
                if ( this.position > this.count - 1 )
                    this.position = this.count - 1;
            }

            #endregion //Methods

            #region ISerializable Members

            /// <summary>
            /// Writes only the fields that differ from their defaults.
            /// </summary>
            void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
            {
                // Each field is written only when it differs from its default. The deserialization
                // constructor leaves absent entries at the defaults set by the field initializers.
                if ( this.items.Length != 0 )
                    Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Items", this.items );

                if ( this.maxDepth != MaxDepthDefault )
                    Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "MaxDepth", this.maxDepth );

                if ( this.count != CountDefault )
                    Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Count", this.count );

                if ( this.position != PositionDefault )
                    Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Position", this.position );
            }

            #endregion //ISerializable Members
        }

        #endregion

        #region TaskPaneToolPropertyUITypeEditor Class

        /// <summary>
        /// Editor that lists the visible tools of the TaskPaneToolbar.
        /// </summary>
        public sealed class TaskPaneToolPropertyUITypeEditor : UITypeEditorListBase
        {
            /// <summary>
            /// Creates a new instance of the editor.
            /// </summary>
            public TaskPaneToolPropertyUITypeEditor()
            {
            }

            /// <summary>
            /// Returns the visible tools of the toolbar being edited.
            /// </summary>
            protected override object[] GetListItems( ITypeDescriptorContext context, IServiceProvider provider, object value, ref object currentEntry )
            {
                // Without a task pane toolbar as the instance, the list is empty.
                UltraTaskPaneToolbar toolbar = context != null ? context.Instance as UltraTaskPaneToolbar : null;

                if ( toolbar == null )
                    return new object[ 0 ];

                List<ToolBase> list = new List<ToolBase>();

                foreach ( ToolBase tool in toolbar.Tools )
                {
                    // Only visible tools are listed. The selected one becomes the current entry.
                    if ( !tool.VisibleResolved )
                        continue;

                    list.Add( tool );

                    if ( tool == toolbar.SelectedTaskPaneTool )
                        currentEntry = tool;
                }

                return list.ToArray();
            }

            /// <summary>
            /// Returns the selected entry.
            /// </summary>
            protected override object ValidateEditItem( ITypeDescriptorContext context, IServiceProvider provider, object value, object selectedEntry )
            {
                // Whatever entry the user picked is returned unchanged.
                return selectedEntry;
            }
        }

        #endregion //TaskPaneToolPropertyUITypeEditor Class

        #region TaskPaneToolPropertyTypeConverter Class

        /// <summary>
        /// Type converter for the task pane tool properties.
        /// </summary>
        public sealed class TaskPaneToolPropertyTypeConverter : System.ComponentModel.TypeConverter
        {
            /// <summary>
            /// Creates a new instance of the converter.
            /// </summary>
            public TaskPaneToolPropertyTypeConverter()
            {
            }
        }

        #endregion //TaskPaneToolPropertyTypeConverter Class

        #region UltraTaskPaneToolbarUiaProviderStub Class
        /// <summary>
        /// Represents an individual toolbar for automation purposes.
        /// </summary>
        public class UltraTaskPaneToolbarUiaProviderStub : UltraToolbarBase.UltraToolbarBaseUiaProviderStub
        {
            #region Constructor

            /// <summary>
            /// Creates a new instance of the automation element used for a toolbar.
            /// </summary>
            /// <param name="toolbarUIElement">The toolbar UI element.</param>
            internal UltraTaskPaneToolbarUiaProviderStub(UIElement toolbarUIElement)
                :
                base(toolbarUIElement)
            {

            }
            #endregion //Constructor

            #region Base Class Overrides

            #region GetOrderedChildStubList
            // Returns the extra tool stubs of the header toolbar.
            // 
            protected override List<FragmentUIAProviderStub> GetOrderedChildStubList()
            {
                // The children exposed to automation are the header toolbar's tools, in the
                // header's order.
                return this.GetExtraToolStubs();
            }
            #endregion //GetOrderedChildStubList

            #region GetParent

            /// <summary>
            /// In response to a call to IRawElementProviderFragment.Navigate, returns the parent element.
            /// </summary>
            /// <returns></returns>
            public override IRawElementProviderFragment GetParent()
            {
                // The parent is the owning task pane toolbar's element, and there is no parent
                // when that element is null.
                IProvideUIAutomation parentUI = this.Toolbar.OwningTaskPaneToolbar.UIElement;
                if (null == parentUI)
                    return null;

                return parentUI.UIAutomationProvider;
            }
            #endregion // GetParent

            #region GetBoundingRectangle
            /// <summary>
            /// <see cref="IRawElementProviderFragment.BoundingRectangle"/>
            /// </summary>
            public override System.Drawing.Rectangle GetBoundingRectangle()
            {
                // Delegate to the base toolbar element since only the toolbar
                // should be part of the space.
                UIElement element = this.UIElement;
                if (null != element)
                {
                    // The bounds cover only the inner toolbar element, in screen coordinates; the
                    // result is empty if it is not found.
                    UIElement toolbarElement = element.GetDescendant(typeof(ToolbarUIElement));

                    if (null != toolbarElement)
                        return toolbarElement.Control.RectangleToScreen(toolbarElement.Rect);
                }

                return Rectangle.Empty;
            }
            #endregion //GetBoundingRectangle

            #endregion //Base Class Overrides

            #region Properties

            #region TaskPaneToolbar

            /// <summary>
            /// The task pane toolbar that owns the inner toolbar.
            /// </summary>
            internal UltraTaskPaneToolbar TaskPaneToolbar
            {
                get { return this.Toolbar.OwningTaskPaneToolbar; }
            }
            #endregion //TaskPaneToolbar

            #endregion //Properties

            #region Methods

            #region GetExtraToolStubs
            /// <summary>
            /// One stub for each header tool, in order.
            /// </summary>
            private List<FragmentUIAProviderStub> GetExtraToolStubs()
            {
                List<FragmentUIAProviderStub> childList = new List<FragmentUIAProviderStub>();

                // add the stubs of the header toolbar's tools
                //
                ToolBase[] extraTools = this.TaskPaneToolbar.HeaderToolbar.ExtraTools;
                for (int i = 0; i < extraTools.Length; i++)
                {
                    ToolBase tool = extraTools[i];
                    // Every header tool is exposed, including hidden ones.
                    childList.Add( tool.AutomationProviderStub );
                }

                return childList;
            }
            #endregion //GetExtraToolStubs

            #endregion //Methods

        }
        #endregion //UltraTaskPaneToolbarUiaProviderStub Class
    }

}
