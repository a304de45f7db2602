#region Using directives
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.Text;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Utilities=Infragistics.Win.Utilities;
using Infragistics.Win.Layout;
using ISerializable = System.Runtime.Serialization.ISerializable;
using Infragistics.Win.Serialization;
#endregion // Using directives

namespace Infragistics.Win.UltraColorPalette
{
	/// <summary>
	/// Component used for storing UltraColorPalette settings.
	/// </summary>
	[ ToolboxBitmap(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraPaletteInfo.png") ]	
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1001")]
    [LocalizedToolboxItem("UltraPaletteInfo")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
	[Designer("Infragistics.Win.UltraColorPalette.Design.UltraPaletteInfoDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
    [LocalizedDescription("LD_UltraPaletteInfo")]
    [ToolboxItemFilter("System.Windows.Forms", ToolboxItemFilterType.Allow)]
	public class UltraPaletteInfo : UltraComponentBase, IUltraLicensedComponent, ISupportInitialize, IDeserializationCallback
	{
		#region EventKeys
	
		/// <summary>
		/// Keys into the component's Events list. Add, remove and raise must use the same object,
		/// because the lookup goes by reference.
		/// </summary>
		private static readonly object EVENT_BEFORECUSTOMCOLORSCHANGED = new object();
		private static readonly object EVENT_AFTERCUSTOMCOLORSCHANGED = new object();



		#endregion //EventKeys

		#region Constants
		/// <summary>
		/// Defaults for RowHeight and ColumnWidth. ShouldSerializeRowHeight and
		/// ShouldSerializeColumnWidth compare against them, so changing a default changes which
		/// values get saved.
		/// </summary>
		internal const int DEFAULT_RowHeight = 16;
		internal const int DEFAULT_ColumnWidth = 16;

		/// <summary>
		/// The counts used when Rows or Columns is created lazily. ResetToDefaultPalette builds 10
		/// rows instead.
		/// </summary>
		private const int DEFAULT_RowCount = 7;
		private const int DEFAULT_ColumnCount = 7;
		#endregion
		
		#region Member Variables

		/// <summary>
		/// Stays null when validation threw FileNotFoundException or returned something other than
		/// an UltraLicense.
		/// </summary>
		private UltraLicense license = null;
		private IContainer container = null;
		private UltraPaletteInfoEventManager eventManager = null;

		/// <summary>
		/// These sub-objects are created on first access through their properties. A null field
		/// means "never touched", and the serialization checks rely on that to skip them.
		/// </summary>
		private GridPaletteRowsCollection rows = null; 
		private GridPaletteColumnsCollection columns = null;
		private int columnWidth = DEFAULT_ColumnWidth;
		private int rowHeight = DEFAULT_RowHeight;

		private AppearancesManager appearancesManager = null;
		private UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;
		private DefaultableBoolean allowAlpha = DefaultableBoolean.Default;
		private ColorComponents colorComponents = ColorComponents.Default;
		private DefaultableBoolean showOptionsButton = DefaultableBoolean.Default;
		private DefaultableBoolean showColorGrabber = DefaultableBoolean.Default;
		private DefaultableBoolean showCustomColors = DefaultableBoolean.Default;
		private DefaultableBoolean showSecondaryColor = DefaultableBoolean.Default;
		private DefaultableBoolean showSwapButton = DefaultableBoolean.Default;
		/// <summary>
		/// The default here is Combined rather than a Default member, and ShouldSerializeViewStyle
		/// and ResetViewStyle both use Combined.
		/// </summary>
		private ColorPaletteViewStyle viewStyle = ColorPaletteViewStyle.Combined;
		private DefaultableBoolean showColorPreviewBox = DefaultableBoolean.Default;
		private DefaultableBoolean showHexColorTextBox = DefaultableBoolean.Default;
		private ColorGrabberZoomAreaLocation colorGrabberZoomAreaLocation = ColorGrabberZoomAreaLocation.Default;
		private CustomColorsCollection customColors = null;

		#endregion

		#region Methods

		#region Public

		#region SaveAsXml/LoadFromXml

		/// <summary>
		/// Saves the settings to an XML file in a structured format. 
		/// </summary>
		/// <param name="filename">A string containing the name of the file to save the settings to, including the path to the file.</param>
		/// <param name="categories">A PaletteInfoCategories flag indicating which categories of settings to save.</param>
		public void SaveAsXml(string filename, PaletteInfoCategories categories)
		{           
            // FileMode.Create overwrites an existing file.
            FileStream stream = new FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write);

            // Closing the stream in finally releases the file even when serialization throws.
            try
            {
                this.SaveAsXml(stream, categories);
            }
            finally
            {
                stream.Close();
            }
		}

        /// <summary>
        /// Saves the settings to an XML file in a structured format. 
        /// </summary>
        /// <param name="stream">A stream to save the settings to.</param>
        /// <param name="categories">A PaletteInfoCategories flag indicating which categories of settings to save.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities", Justification = "BinaryFormatter will block Deserialize from accepting non-serializable types.")]
        public void SaveAsXml(System.IO.Stream stream, PaletteInfoCategories categories)
        {
            // With None, nothing is written to the stream at all, not even an empty document.
            if (categories == PaletteInfoCategories.None)
                return;

            // The streamer takes a snapshot of only the requested categories.
            UltraPaletteInfoStreamer paletteInfoStreamer = new UltraPaletteInfoStreamer(this, categories);
            SoapFormatter formatter = new SoapFormatter(null, new StreamingContext(StreamingContextStates.Persistence));

            // The categories travel in StreamingContext.Context. SerializationHelper reads them
            // from there, so this replaces the context passed to the constructor above.
            formatter.Context = new StreamingContext(StreamingContextStates.Persistence, categories);
            // Simple assembly style does not require the reading assembly's version to match the
            // one that wrote the data.
            formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;

            formatter.Serialize(stream, paletteInfoStreamer);
        }

		/// <summary>
		/// Loads the settings from a structured XML file.
		/// </summary>
		/// <param name="filename">A string containing the name of the XML file to load the settings from, including the path to the file.</param>
		/// <param name="categories">A PaletteInfoCategories flag indicating which categories of settings to load.</param>
		public void LoadFromXml(string filename, PaletteInfoCategories categories)
		{            
            // FileMode.Open throws if the file does not exist.
            FileStream stream = new FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);

            try
            {
                this.LoadFromXml(stream, categories);
            }
            finally
            {
                stream.Close();
            }
		}

        /// <summary>
        /// Loads the settings from a structured XML file.
        /// </summary>
        /// <param name="stream">A stream from which to load the settings. (I.e. a FileStream open to the xml form of the PaletteInfo, or a MemoryStream that was previously filled with the PaletteInfo.)</param>
        /// <param name="categories">A PaletteInfoCategories flag indicating which categories of settings to load.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities", Justification = "BinaryFormatter will block Deserialize from accepting non-serializable types.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:Review SQL queries for security vulnerabilities", 
            Justification = "The formatter is the Infragistics.Win.Serialization.Binder.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:Do not indirectly expose methods with link demands",
            Justification = "This code is closing down on the streams created.")]
        public void LoadFromXml(System.IO.Stream stream, PaletteInfoCategories categories)
        {
            // With None, the method returns before reading, so the stream position does not move.
            if (categories == PaletteInfoCategories.None)
                return;

            SoapFormatter formatter = new SoapFormatter();
            UltraPaletteInfoStreamer paletteInfoStreamer = null;

            formatter.Context = new StreamingContext(StreamingContextStates.Persistence, categories);
            formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            // Type resolution during deserialization goes through the Binder from
            // Infragistics.Win.Serialization rather than the formatter's default lookup.
            formatter.Binder = new Win.Serialization.Binder();

            // With the `as` cast, a root object of any other type yields null. The load then
            // applies nothing and reports no error.
            paletteInfoStreamer = formatter.Deserialize(stream) as UltraPaletteInfoStreamer;

            if (paletteInfoStreamer != null)
                this.DeserializationHelper(paletteInfoStreamer, categories);
        }

		#endregion //SaveAsXml/LoadFromXml		
		#endregion Public

		#region Private

        /// <summary>
        /// Applies only the requested categories and ignores the rest of the loaded data. Values
        /// are assigned through the public setters, so each one is validated and raises its own
        /// change notification. If a setter throws partway through, the values already assigned
        /// stay applied.
        /// </summary>
        private void DeserializationHelper(UltraPaletteInfoStreamer paletteInfoStreamer, PaletteInfoCategories categories)
        {
            // AppearancesManager	
            //
            if (PaletteInfoCategories.Appearances == (categories & PaletteInfoCategories.Appearances))
            {                
                // Unhook the current manager before replacing it, so the discarded manager no
                // longer forwards its changes into this component.
                if (this.appearancesManager != null)
                    this.appearancesManager.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

                // This can become null when the stream held no appearances. The AppearancesManager
                // getter then creates a fresh, empty manager on the next access.
                this.appearancesManager = paletteInfoStreamer.appearancesManager;
                if (paletteInfoStreamer.appearancesManager != null)
                {
                    // A loaded manager gets the same prop id list as one made by
                    // CreateAppearancesManager, so both map the appearance ids the same way.
                    this.appearancesManager.Initialize(null, UltraPaletteInfo.AppearancesManagerPropIds);
                    this.appearancesManager.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
                }

                // Every appearance id is announced as changed, whether or not the loaded manager
                // is null, since any of them may differ after the swap.
                foreach (System.Enum propId in UltraPaletteInfo.AppearancesManagerPropIds)
                {
                    this.NotifyPropChange((PaletteInfoPropertyIds)(System.Object)propId);
                }
            }

            // Other settings
            if (PaletteInfoCategories.Settings == (categories & PaletteInfoCategories.Settings))
            {
                this.AllowAlpha = paletteInfoStreamer.allowAlpha;
                this.BorderStyle = paletteInfoStreamer.borderStyle;                
                this.BorderStyle = paletteInfoStreamer.borderStyle;
                this.ColorComponents = paletteInfoStreamer.colorComponents;
                this.ColorGrabberZoomAreaLocation = paletteInfoStreamer.colorGrabberZoomAreaLocation;
                this.ShowColorGrabber = paletteInfoStreamer.showColorGrabber;
                this.ShowOptionsButton = paletteInfoStreamer.showOptionsButton;
                this.ShowSecondaryColor = paletteInfoStreamer.showSecondaryColor;
                this.ShowSwapButton = paletteInfoStreamer.showSwapButton;
                this.RowHeight = paletteInfoStreamer.rowHeight;                
                this.ViewStyle = paletteInfoStreamer.viewStyle;
                this.ShowCustomColors = paletteInfoStreamer.showCustomColors;
				this.ShowColorPreviewBox = paletteInfoStreamer.showColorPreviewBox;
				this.ShowHexColorTextBox = paletteInfoStreamer.showHexColorTextBox;
            }

            // Grid Palette
            if (PaletteInfoCategories.GridPalette == (categories & PaletteInfoCategories.GridPalette))
            {
                this.ColumnWidth = paletteInfoStreamer.columnWidth;
                this.RowHeight = paletteInfoStreamer.rowHeight;                
                // The Columns and Rows getters create default collections if they are still null,
                // and InitializeFrom then fills them from the loaded data.
                this.Columns.InitializeFrom(paletteInfoStreamer.columns);                
                this.Rows.InitializeFrom(paletteInfoStreamer.rows);
            }

            // CustomColors
            if (PaletteInfoCategories.CustomColors == (categories & PaletteInfoCategories.CustomColors))
            {
                // The field is checked directly, so a collection that was never created is not
                // created just to be cleared.
                if (this.customColors != null)
                    this.customColors.Clear();

                // A null list in the stream leaves the collection empty. Clear and Add are called
                // on the collection itself, so BeforeCustomColorsChanged and
                // AfterCustomColorsChanged are not raised. Only CollectionChanged reaches
                // NotifyPropChange.
                if (paletteInfoStreamer.customColors != null)                
                    foreach (Color color in paletteInfoStreamer.customColors)                    
                        this.CustomColors.Add(color);
            }
        }
		#endregion Private

		#region Constructor



		/// <summary>
		/// Initializes a new instance of the UltraPaletteInfo class.
		/// </summary>
		public UltraPaletteInfo()
		{
			// A missing licensing assembly is tolerated and leaves license null. Any other
			// exception from Validate propagates out of the constructor.
			try 
			{
                license = System.ComponentModel.LicenseManager.Validate(typeof(UltraPaletteInfo), this) as UltraLicense;
			}
			catch(System.IO.FileNotFoundException)
			{
				// The licensing assembly could not be found; the component is used without a license.
			}
		}

		/// <summary>
		/// Initializes a new instance of the UltraPaletteInfo class.
		/// </summary>
		/// <param name="container">The container that the UltraPaletteInfo should be added to.</param>		
		public UltraPaletteInfo( IContainer container ) : this()
		{
			// The chained this() runs first, so the license is validated before the component
			// joins the container. The container then owns it and disposes it with itself.
			this.container = container;

			if ( this.container != null )
				this.container.Add( this );	
		}

		#endregion Constructor

		#region Properties

		#region Design

		/// <summary>
		/// Used to invoke the designer's "About box". 
		/// </summary>		
		[LocalizedDescription("LD_UltraPaletteInfo_P_About")]
		[LocalizedCategory("LC_Design")]
		[Editor(typeof(AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Never), ParenthesizePropertyName(true)]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations", Justification = "Required by designer.")]
		[DesignOnly(true)]
		public object About { get { return null; } }

		#endregion // Design

		#region License

		/// <summary>
		/// Can be null; see the constructor.
		/// </summary>
		Shared.UltraLicense IUltraLicensedComponent.License { get { return this.license; } }

		#endregion // License

		#region AppearancesManager
	
		
		/// <summary>
		/// Created on first access, so even reading an appearance or calling
		/// ShouldSerializeAppearance creates the manager. Serialization code tests the field
		/// instead.
		/// </summary>
		private AppearancesManager AppearancesManager 
		{ 
			get
			{
				if ( null == this.appearancesManager )
					this.CreateAppearancesManager();

				return this.appearancesManager;
			}
		}

		/// <summary>
		/// Gets an array of AppearancesManager PropIds used to initialize the AppearancesManager.
		/// </summary>
		private static System.Enum[] AppearancesManagerPropIds
		{
			// Keep this order in step with AppearanceIds. Appearances are fetched by the integer
			// value of AppearanceIds, which matches the position in this list. A new array is
			// built on each call.
			get
			{
				return new System.Enum[] {
					PaletteInfoPropertyIds.Appearance,
					PaletteInfoPropertyIds.LabelAppearance,
					PaletteInfoPropertyIds.TextBoxAppearance,
					PaletteInfoPropertyIds.CustomPaletteAppearance,
					PaletteInfoPropertyIds.GridPaletteRowLabelAppearance,
					PaletteInfoPropertyIds.GridPaletteSeparatorAppearance,
					PaletteInfoPropertyIds.GridPaletteRowSingleButtonAppearance,
					PaletteInfoPropertyIds.GridPaletteRowSingleButtonHotTrackingAppearance
				};
			}
		}

		#endregion // AppearancesManager

		#region ColumnCount
		/// <summary>
		/// On a fresh instance this creates the collection, so the count is 7.
		/// </summary>
		internal int ColumnCount 
		{ 
			get
			{
				return this.Columns.Count; 
			}
		}
		#endregion
		
		#region RowCount	
        /// <summary>
        /// On a fresh instance this creates the collection, so the count is 7.
        /// </summary>
        internal int RowCount
		{ 
			get
			{
				return this.Rows.Count; 
			}
		}
		#endregion RowCount
        
        #region AllowAlpha
      
        /// <summary>
		/// Indicates whether the alpha color component is enabled.
		/// </summary>
		[LocalizedDescription("LD_UltraPaletteInfo_P_AllowAlpha")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean AllowAlpha
		{
			get
			{
				return this.allowAlpha;
			}
			set
			{
				// The equality test comes before validation, so assigning the current value never
				// throws and never notifies. The other setters follow the same pattern.
				if ( this.allowAlpha == value )
					return;		
		
				// Rejects values that are not defined in DefaultableBoolean.
				Utilities.VerifyEnumIsValid( value, "AllowAlpha" );

				this.allowAlpha = value;
				this.NotifyPropChange( PaletteInfoPropertyIds.AllowAlpha );
			}
		}

        /// <summary>
        /// Returns true if the AllowAlpha property should be serialized.
        /// </summary>
        /// <returns>True if the property is not set to the default value.</returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeAllowAlpha()
		{
			return this.allowAlpha != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the AllowAlpha property to its default value.
		/// </summary>
        [EditorBrowsable ( EditorBrowsableState.Never )]
		public void ResetAllowAlpha()
		{
			this.AllowAlpha = DefaultableBoolean.Default;
		}
		#endregion AllowAlpha

		#region Appearance

        /// <summary>
        /// Returns or sets an object that controls the appearance of the control.
        /// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[LocalizedDescription("LD_UltraPaletteInfo_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get { return this.AppearancesManager.GetAppearance( (int)AppearanceIds.Appearance ); }
			set { this.AppearancesManager.SetAppearance( (int)AppearanceIds.Appearance, value ); }
		}

		/// <summary>
		/// Indicates whether a custom appearance is being used by the <see cref="UltraColorPalette"/>.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool HasAppearance { get { return this.AppearancesManager.HasAppearance( (int)AppearanceIds.Appearance ); } }

		/// <summary>
		/// Returns true if the Appearance property should be serialized.
		/// </summary>
		/// <returns>True if the Appearance property should be serialized.</returns>
		protected bool ShouldSerializeAppearance()
		{
            return this.AppearancesManager.ShouldSerializeAppearance((int)AppearanceIds.Appearance);
		}

		/// <summary>
		/// Resets the Appearance property to its default value.
		/// </summary>
		public void ResetAppearance()
		{
            this.AppearancesManager.ResetAppearance((int)AppearanceIds.Appearance);
		}

		#endregion Appearance

        #region GridPaletteRowLabelAppearance

        /// <summary>
        /// Returns or sets an object that controls the appearance of the Grid portion of the control.
        /// </summary>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[LocalizedDescription("LD_UltraPaletteInfo_P_GridPaletteRowLabelAppearance")]
		[LocalizedCategory("LC_Appearance")]
        public AppearanceBase GridPaletteRowLabelAppearance
        {	
            get { return this.AppearancesManager.GetAppearance( (int)AppearanceIds.GridPaletteRowLabelAppearance ); }
            set { this.AppearancesManager.SetAppearance( (int)AppearanceIds.GridPaletteRowLabelAppearance, value ); }
        }

        /// <summary>
        /// Indicates whether a custom appearance is being used by the <see cref="UltraColorPalette"/>.
        /// </summary>
        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public bool HasGridPaletteRowLabelAppearance { get { return this.AppearancesManager.HasAppearance( (int)AppearanceIds.GridPaletteRowLabelAppearance ); } }

        /// <summary>
        /// Returns true if the GridPaletteRowLabelAppearance property should be serialized.
        /// </summary>
        /// <returns>True if GridPaletteRowLabelAppearance property should be serialized.</returns>
        protected bool ShouldSerializeGridPaletteRowLabelAppearance()
        {
            return this.AppearancesManager.ShouldSerializeAppearance( (int)AppearanceIds.GridPaletteRowLabelAppearance );
        }

        /// <summary>
        /// Resets the GridPaletteRowLabelAppearance property to its default value.
        /// </summary>
        public void ResetGridPaletteRowLabelAppearance()
        {
            this.AppearancesManager.ResetAppearance( (int)AppearanceIds.GridPaletteRowLabelAppearance );
        }

        #endregion GridPaletteRowLabelAppearance
		
		#region GridPaletteRowSingleButtonAppearance

        /// <summary>
        /// Returns or sets an object that controls the appearance of the Grid portion of the control.
        /// </summary>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[LocalizedDescription("LD_UltraPaletteInfo_P_GridPaletteRowSingleButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
        public AppearanceBase GridPaletteRowSingleButtonAppearance
        {	
            get { return this.AppearancesManager.GetAppearance( (int)AppearanceIds.GridPaletteRowSingleButtonAppearance ); }
            set { this.AppearancesManager.SetAppearance( (int)AppearanceIds.GridPaletteRowSingleButtonAppearance, value ); }
        }

        /// <summary>
        /// Indicates whether a custom appearance is being used by the <see cref="UltraColorPalette"/>.
        /// </summary>
		[Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasGridPaletteRowSingleButtonAppearance { get { return this.AppearancesManager.HasAppearance( (int)AppearanceIds.GridPaletteRowSingleButtonAppearance ); } }

        /// <summary>
        /// Returns true if the GridPaletteRowSingleButtonAppearance property should be serialized.
        /// </summary>
        /// <returns>True if the GridPaletteRowSingleButtonAppearance property should be serialized.</returns>
        protected bool ShouldSerializeGridPaletteRowSingleButtonAppearance()
        {
            return this.AppearancesManager.ShouldSerializeAppearance( (int)AppearanceIds.GridPaletteRowSingleButtonAppearance );
        }

        /// <summary>
        /// Resets the GridPaletteRowSingleButtonAppearance property to its default value.
        /// </summary>
        public void ResetGridPaletteRowSingleButtonAppearance()
        {
            this.AppearancesManager.ResetAppearance( (int)AppearanceIds.GridPaletteRowSingleButtonAppearance );
        }

        #endregion GridPaletteRowSingleButtonAppearance

        #region GridPaletteRowSingleButtonHotTrackingAppearance

        /// <summary>
        /// Returns or sets an object that controls the appearance of the Grid's single button's hot tracking.
        /// </summary>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[LocalizedDescription("LD_UltraPaletteInfo_P_GridPaletteRowSingleButtonHotTrackingAppearance")]
		[LocalizedCategory("LC_Appearance")]
        public AppearanceBase GridPaletteRowSingleButtonHotTrackingAppearance
        {	
            get { return this.AppearancesManager.GetAppearance( (int)AppearanceIds.GridPaletteRowSingleButtonHotTrackingAppearance ); }
            set { this.AppearancesManager.SetAppearance( (int)AppearanceIds.GridPaletteRowSingleButtonHotTrackingAppearance, value ); }
        }

        /// <summary>
        /// Indicates whether a custom appearance is being used by the <see cref="UltraColorPalette"/>.
        /// </summary>
		[Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasGridPaletteRowSingleButtonHotTrackingAppearance { get { return this.AppearancesManager.HasAppearance( (int)AppearanceIds.GridPaletteRowSingleButtonHotTrackingAppearance ); } }

        /// <summary>
        /// Returns true if the GridPaletteRowSingleButtonHotTrackingAppearance property should be serialized.
        /// </summary>
        /// <returns>True if the GridPaletteRowSingleButtonHotTrackingAppearance property should be serialized.</returns>
        protected bool ShouldSerializeGridPaletteRowSingleButtonHotTrackingAppearance()
        {
            return this.AppearancesManager.ShouldSerializeAppearance( (int)AppearanceIds.GridPaletteRowSingleButtonHotTrackingAppearance );
        }

        /// <summary>
        /// Resets the GridPaletteRowSingleButtonHotTrackingAppearance property to its default value.
        /// </summary>
        public void ResetGridPaletteRowSingleButtonHotTrackingAppearance()
        {
            this.AppearancesManager.ResetAppearance( (int)AppearanceIds.GridPaletteRowSingleButtonHotTrackingAppearance );
        }

        #endregion GridPaletteRowSingleButtonHotTrackingAppearance
		
		#region GridPaletteRowSeparatorAppearance

        /// <summary>
        /// Returns or sets an object that controls the appearance of the Grid portion of the control.
        /// </summary>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[LocalizedDescription("LD_UltraPaletteInfo_P_GridPaletteRowSeparatorAppearance")]
		[LocalizedCategory("LC_Appearance")]
        public AppearanceBase GridPaletteRowSeparatorAppearance
        {	
            get { return this.AppearancesManager.GetAppearance( (int)AppearanceIds.GridPaletteRowSeparatorAppearance ); }
            set { this.AppearancesManager.SetAppearance( (int)AppearanceIds.GridPaletteRowSeparatorAppearance, value ); }
        }

        /// <summary>
        /// Indicates whether a custom appearance is being used by the <see cref="UltraColorPalette"/>.
        /// </summary>
		[Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasGridPaletteRowSeparatorAppearance { get { return this.AppearancesManager.HasAppearance( (int)AppearanceIds.GridPaletteRowSeparatorAppearance ); } }

        /// <summary>
        /// Returns true if the GridPaletteRowSeparatorAppearance property should be serialized.
        /// </summary>
        /// <returns>True if the GridPaletteRowSeparatorAppearance property should be serialized.</returns>
        protected bool ShouldSerializeGridPaletteRowSeparatorAppearance()
        {
            return this.AppearancesManager.ShouldSerializeAppearance( (int)AppearanceIds.GridPaletteRowSeparatorAppearance );
        }

        /// <summary>
        /// Resets the GridPaletteRowSeparatorAppearance property to its default value.
        /// </summary>
        public void ResetGridPaletteRowSeparatorAppearance()
        {
            this.AppearancesManager.ResetAppearance( (int)AppearanceIds.GridPaletteRowSeparatorAppearance );
        }

        #endregion GridPaletteRowSeparatorAppearance

		#region LabelAppearance

        /// <summary>
        /// Returns or sets an object that controls the appearance of the part the displays information about the color beneath the cursor.
        /// </summary>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[LocalizedDescription("LD_UltraPaletteInfo_P_LabelAppearance")]
		[LocalizedCategory("LC_Appearance")]
        public AppearanceBase LabelAppearance
        {	
            get { return this.AppearancesManager.GetAppearance( (int)AppearanceIds.LabelAppearance ); }
            set { this.AppearancesManager.SetAppearance( (int)AppearanceIds.LabelAppearance, value ); }
        }

        /// <summary>
        /// Indicates whether a custom appearance is being used by the <see cref="UltraColorPalette"/>.
        /// </summary>
		[Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasLabelAppearance { get { return this.AppearancesManager.HasAppearance( (int)AppearanceIds.LabelAppearance ); } }

        /// <summary>
        /// Returns true if the LabelAppearance property should be serialized.
        /// </summary>
        /// <returns>True if the LabelAppearance property should be serialized.</returns>
        protected bool ShouldSerializeLabelAppearance()
        {
            return this.AppearancesManager.ShouldSerializeAppearance( (int)AppearanceIds.LabelAppearance );
        }

        /// <summary>
        /// Resets the LabelAppearance property to its default value.
        /// </summary>
        public void ResetLabelAppearance()
        {
            this.AppearancesManager.ResetAppearance( (int)AppearanceIds.LabelAppearance );
        }

        #endregion LabelAppearance

		#region TextBoxAppearance

        /// <summary>
        /// Returns or sets an object that controls the appearance of the text box.
        /// </summary>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[LocalizedDescription("LD_UltraPaletteInfo_P_TextBoxAppearance")]
		[LocalizedCategory("LC_Appearance")]
        public AppearanceBase TextBoxAppearance
        {	
            get { return this.AppearancesManager.GetAppearance( (int)AppearanceIds.TextBoxAppearance ); }
            set { this.AppearancesManager.SetAppearance( (int)AppearanceIds.TextBoxAppearance, value ); }
        }

        /// <summary>
        /// Indicates whether a custom appearance is being used by the <see cref="UltraColorPalette"/>.
        /// </summary>
		[Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasTextBoxAppearance { get { return this.AppearancesManager.HasAppearance( (int)AppearanceIds.TextBoxAppearance ); } }

        /// <summary>
        /// Returns true if the TextBoxAppearance property should be serialized.
        /// </summary>
        /// <returns>True if the TextBoxAppearance property should be serialized.</returns>
        protected bool ShouldSerializeTextBoxAppearance()
        {
            return this.AppearancesManager.ShouldSerializeAppearance( (int)AppearanceIds.TextBoxAppearance );
        }

        /// <summary>
        /// Resets the TextBoxAppearance property to its default value.
        /// </summary>
        public void ResetTextBoxAppearance()
        {
            this.AppearancesManager.ResetAppearance( (int)AppearanceIds.TextBoxAppearance );
        }

        #endregion TextBoxAppearance

        #region CustomPaletteAppearance

        /// <summary>
        /// Returns or sets an object that controls the appearance of custom palette.
        /// </summary>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[LocalizedDescription("LD_UltraPaletteInfo_P_CustomPaletteAppearance")]
		[LocalizedCategory("LC_Appearance")]
        public AppearanceBase CustomPaletteAppearance
        {	
            get { return this.AppearancesManager.GetAppearance( (int)AppearanceIds.CustomPaletteAppearance ); }
            set { this.AppearancesManager.SetAppearance( (int)AppearanceIds.CustomPaletteAppearance, value ); }
        }

        /// <summary>
        /// Indicates whether a custom appearance is being used by the <see cref="UltraColorPalette"/>.
        /// </summary>
		[Browsable(false), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public bool HasCustomPaletteAppearance { get { return this.AppearancesManager.HasAppearance( (int)AppearanceIds.CustomPaletteAppearance ); } }
 
        /// <summary>
        /// Returns true if the CustomPaletteAppearance property should be serialized.
        /// </summary>
        /// <returns>True if the CustomPaletteAppearance property should be serialized.</returns>
        protected bool ShouldSerializeCustomPaletteAppearance()
        {
            return this.AppearancesManager.ShouldSerializeAppearance( (int)AppearanceIds.CustomPaletteAppearance );
        }

        /// <summary>
        /// Resets the CustomPaletteAppearance property to its default value.
        /// </summary>
        public void ResetCustomPaletteAppearance()
        {
            this.AppearancesManager.ResetAppearance( (int)AppearanceIds.CustomPaletteAppearance );
        }

        #endregion CustomPaletteAppearance

		#region BorderStyle

        /// <summary>
        /// Gets/sets the border style of the control.
        /// </summary>
		[LocalizedDescription("LD_UltraPaletteInfo_P_BorderStyle")]
		[LocalizedCategory("LC_Appearance")]
		public UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			set
			{
				if ( this.borderStyle == value )
					return;		
		
				// Unlike the other setters, this one checks Enum.IsDefined directly and throws
				// InvalidEnumArgumentException.
				if ( false == Enum.IsDefined( typeof( UIElementBorderStyle ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(UIElementBorderStyle));

				this.borderStyle = value;
				this.NotifyPropChange( PaletteInfoPropertyIds.BorderStyle );
			}
		}

		/// <summary>
		/// Returns true if the borderstyle property should be serialized.
		/// </summary>
		/// <returns>True if the BorderStyle property should be serialized.</returns>
		protected bool ShouldSerializeBorderStyle()
		{
			return this.BorderStyle != UIElementBorderStyle.Default;
		}

		/// <summary>
		/// Resets the border style property to its default value.
		/// </summary>
		public void ResetBorderStyle()
		{
			if ( this.ShouldSerializeBorderStyle() )
				this.BorderStyle = UIElementBorderStyle.Default;
		}		
		#endregion //BorderStyle

        #region Columns

		/// <summary>
		/// Returns a reference to the GridPaletteColumnsCollection collection.
		/// </summary>
		[LocalizedDescription("LD_UltraPaletteInfo_P_Columns")]
		[LocalizedCategory("LC_Data")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public GridPaletteColumnsCollection Columns
		{
			get
			{
				// Created with 7 columns and hooked up so that column edits reach
				// OnSubObjectPropChanged.
				if ( null == this.columns )
				{
					this.columns = new GridPaletteColumnsCollection( DEFAULT_ColumnCount, this );
					this.columns.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
				}
		
				return this.columns;
			}
		}
		
		/// <summary>
		/// Indicates whether the Columns collection has been instantiated on demand.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		internal bool HasColumns
		{		
			get
			{
				// False both when the collection was never created and when it is empty, so an
				// empty collection is never saved.
				return this.columns != null && this.columns.Count > 0;
			}
		}
		
		/// <summary>
		/// Returns true if collection should be serialized.
		/// </summary>
		/// <returns>True if property should be serialized</returns>
		protected internal bool ShouldSerializeColumns()
		{
			// HasColumns is tested first, so this check never creates the collection through the
			// Columns getter.
			return this.HasColumns && this.Columns.ShouldSerialize();
		}
        #endregion /Columns

		#region ColumnWidth

		/// <summary>
		/// Gets/sets the width of the GridPaletteColumns in the palette.
		/// </summary>
		[LocalizedDescription("LD_UltraPaletteInfo_P_ColumnWidth")]
		[LocalizedCategory("LC_Appearance")]
		public int ColumnWidth
		{
			get
			{
				return this.columnWidth;
			}
			set
			{
                if (this.columnWidth == value)
                    return;	
		
				// Values of zero or below throw. Because the equality test runs first, a value
				// equal to the current width is always accepted.
				if ( value < 1 )
                    throw new ArgumentOutOfRangeException(Infragistics.Shared.SR.GetString("LE_ColumnWidth_Cannot_Be_Less_Than_One"));

                this.columnWidth = value;
				this.NotifyPropChange( PaletteInfoPropertyIds.ColumnWidth );
            }
		}
		
		/// <summary>
		/// Returns true if the ColumnWidth property should be serialized.
		/// </summary>
		/// <returns>True if the columnwidth should be serialized.</returns>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeColumnWidth()
		{
            return DEFAULT_ColumnWidth != this.columnWidth;
		}

		/// <summary>
		/// Resets the ColumnWidth property to its default value.
		/// </summary>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public void ResetColumnWidth()
		{
            this.ColumnWidth = UltraPaletteInfo.DEFAULT_ColumnWidth;
		}

		#endregion ColumnWidth

        #region CustomColors

        /// <summary>
        /// Returns a reference to the CustomColors collection.
        /// </summary>
        [LocalizedDescription("LD_UltraPaletteInfo_P_CustomColors")]
        [LocalizedCategory("LC_Data")]
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
        public CustomColorsCollection CustomColors
        {
            get
            {
                if ( null == this.customColors )
                {
                    // Starts empty. Every change to its contents is forwarded through
                    // CustomColors_CollectionChanged.
                    this.customColors = new CustomColorsCollection();
                    this.customColors.CollectionChanged += new EventHandler( this.CustomColors_CollectionChanged );
                }

                return this.customColors;
            }
        }

        /// <summary>
        /// Indicates whether the CustomColors collection has been instantiated on demand.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool HasCustomColors
        {		
            get
            {
                return this.customColors != null && this.customColors.Count > 0;
            }
        }

        /// <summary>
        /// Returns true if collection should be serialized.
        /// </summary>
        /// <returns>True if property should be serialized</returns>
        protected internal bool ShouldSerializeCustomColors()
        {
            return this.HasCustomColors && this.CustomColors.Count > 0;
        }

        /// <summary>
        /// Resets the CustomColors collection back to its default state.
        /// </summary>		
        [ EditorBrowsable( EditorBrowsableState.Advanced ) ]
        public void ResetCustomColors()
        {		
            // When the collection is absent or empty, nothing happens and it is not created. Clear
            // acts on the collection directly, so the Before and After custom color events are not
            // raised.
            if ( this.HasCustomColors )
                this.CustomColors.Clear();
        }
        #endregion /CustomColors	

		#region EventManager


		/// <summary>
		/// Provides access to the UltraPaletteInfoEventManager class which manages the enabling and disabling of events.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraPaletteInfoEventManager EventManager 
		{ 
			get
			{
				if ( null == this.eventManager)
					this.eventManager = new UltraPaletteInfoEventManager( this );

				return this.eventManager;
			}
		}
		#endregion //EventManager


        #region Rows

        /// <summary>
		/// Returns a reference to the GridPaletteRowsCollection collection.
		/// </summary>
		[LocalizedDescription("LD_UltraPaletteInfo_P_Rows")]
		[LocalizedCategory("LC_Data")]
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		public GridPaletteRowsCollection Rows 
		{ 
			get 
			{
				if ( null == this.rows )
				{
					// Created with 7 rows and hooked up so that row edits reach
					// OnSubObjectPropChanged.
					this.rows = new GridPaletteRowsCollection( DEFAULT_RowCount, this );
					this.rows.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
				}
		
				return this.rows;
			}
		}
		
		/// <summary>
		/// Indicates whether the Rows collection has been instantiated on demand.
		/// </summary>
		[ Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		internal bool HasRows
		{		
			get
			{
				return this.rows != null && this.rows.Count > 0;
			}
		}
		
		/// <summary>
		/// Returns true if collection should be serialized.
		/// </summary>
		/// <returns>True if property should be serialized</returns>
		protected internal bool ShouldSerializeRows()
		{
			// HasRows is tested first, so this check never creates the collection through the Rows
			// getter.
			return this.HasRows && this.Rows.ShouldSerialize();
		}
        #endregion Rows

        #region RowHeight

		/// <summary>
		/// Gets/sets the height of the GridPaletteRow.
		/// </summary>
		[LocalizedDescription("LD_UltraPaletteInfo_P_RowHeight")]
		[LocalizedCategory("LC_Appearance")]
		public int RowHeight
		{
			get
			{
				return this.rowHeight;
			}
			set
			{
                if (this.rowHeight == value)
                    return;	
		
				// Values of zero or below throw. Because the equality test runs first, a value
				// equal to the current height is always accepted.
				if ( value < 1 )
                    throw new ArgumentOutOfRangeException(Infragistics.Shared.SR.GetString("LE_RowHeight_Cannot_Be_Less_Than_One"));

                this.rowHeight = value;
				this.NotifyPropChange( PaletteInfoPropertyIds.RowHeight );
            }
		}

		/// <summary>
		/// Returns true if the RowHeight property should be serialized.
		/// </summary>
		/// <returns>True if the RowHeight should be serialized.</returns>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeRowHeight()
		{
            return DEFAULT_RowHeight != this.rowHeight;
		}

		/// <summary>
		/// Resets the RowHeight property to its default value.
		/// </summary>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public void ResetRowHeight()
		{
            this.RowHeight = UltraPaletteInfo.DEFAULT_RowHeight;
		}

		#endregion RowHeight

		#region ColorComponents

		/// <summary>
		/// Gets/sets which color components are displayed.		
		/// </summary>
		[LocalizedDescription("LD_UltraPaletteInfo_P_ColorComponents")]
		[LocalizedCategory("LC_Appearance")]
		public ColorComponents ColorComponents
		{
			get
			{
				return this.colorComponents;
			}
			set
			{
                if (this.colorComponents == value)
                    return;

				Utilities.VerifyEnumIsValid( value, "ColorComponents" );

                this.colorComponents = value;
				this.NotifyPropChange( PaletteInfoPropertyIds.ColorComponents );
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether to serialize the ColorComponents property.
		/// </summary>
		/// <returns>A boolean indicating whether to serialize the ColorComponents property.</returns>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeColorComponents()
		{
            return ColorComponents.Default != this.colorComponents;
		}

		/// <summary>
		/// Resets the ColorComponents property to its default value.
		/// </summary>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public void ResetColorComponents()
		{
			this.ColorComponents = ColorComponents.Default;
		}
		#endregion


        #region ColorGrabberZoomAreaLocation

        /// <summary>
        /// Returns or sets a value that indicates where in the zoom area of the color grabber the magnified image of what is behind the cursor is popped up.
        /// </summary>
        [ LocalizedDescription( "LD_UltraPaletteInfo_P_ColorGrabberZoomAreaLocation" ) ]
        [ LocalizedCategory( "LC_Behavior" ) ]
		[DefaultValue( typeof( ColorGrabberZoomAreaLocation ), "Default" )]
		public ColorGrabberZoomAreaLocation ColorGrabberZoomAreaLocation
		{
			get
			{
				return this.colorGrabberZoomAreaLocation;
			}
			set
			{
				// Validation sits inside the change test, as in the other setters.
				if (this.colorGrabberZoomAreaLocation != value)
				{
					Utilities.VerifyEnumIsValid( value, "ColorGrabberZoomAreaLocation" );

					this.colorGrabberZoomAreaLocation = value;

					this.NotifyPropChange( PaletteInfoPropertyIds.ColorGrabberZoomAreaLocation );
				}
			}
		}

		/// <summary>
		/// Returns true if the ColorGrabberZoomAreaLocation property should be serialized.
		/// </summary>
		/// <returns>True if the ColorGrabberZoomAreaLocation property should be serialized.</returns>
		protected bool ShouldSerializeColorGrabberZoomAreaLocation()
		{
			return this.colorGrabberZoomAreaLocation != ColorGrabberZoomAreaLocation.Default;
		}

		/// <summary>
		/// Resets the ColorGrabberZoomAreaLocation property to its default value.
		/// </summary>
		public void ResetColorGrabberZoomAreaLocation()
		{
			if (this.ShouldSerializeColorGrabberZoomAreaLocation())
				this.ColorGrabberZoomAreaLocation = ColorGrabberZoomAreaLocation.Default;
		}		
		#endregion //ColorGrabberZoomAreaLocation

		#region ShowColorGrabber

		/// <summary>
		/// Determines if the color grabber control should be displayed. 		
		/// </summary>
		[LocalizedDescription("LD_UltraPaletteInfo_P_ShowColorGrabber")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean ShowColorGrabber
		{
			get
			{
				return this.showColorGrabber;
			}
			set
			{
                if (this.showColorGrabber == value)
                    return;

				Utilities.VerifyEnumIsValid( value, "ShowColorGrabber" );

				this.showColorGrabber = value;
				this.NotifyPropChange( PaletteInfoPropertyIds.ShowColorGrabber );
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether to serialize the ShowColorGrabber property.
		/// </summary>
		/// <returns>A boolean indicating whether to serialize the ShowColorGrabber property.</returns>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeShowColorGrabber()
		{
			return DefaultableBoolean.Default != this.showColorGrabber;
		}

		/// <summary>
		/// Resets the ShowColorGrabber property to its default value.
		/// </summary>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public void ResetShowColorGrabber()
		{
			this.ShowColorGrabber = DefaultableBoolean.Default;
		}
		#endregion


        #region ShowColorPreviewBox

        /// <summary>
        /// Determines if the color preview box should be displayed. 		
        /// </summary>
        [LocalizedDescription( "LD_UltraPaletteInfo_P_ShowColorPreviewBox" )]
		[LocalizedCategory("LC_Appearance")]
        public DefaultableBoolean ShowColorPreviewBox
        {
            get
            {
                return this.showColorPreviewBox;
            }
            set
            {
                if ( this.showColorPreviewBox == value )
                    return;

                Utilities.VerifyEnumIsValid( value, "ShowColorPreviewBox" );

                this.showColorPreviewBox = value;
                this.NotifyPropChange( PaletteInfoPropertyIds.ShowColorPreviewBox );
            }
        }

        /// <summary>
        /// Returns a boolean indicating whether to serialize the ShowColorPreviewBox property.
        /// </summary>
        /// <returns>A boolean indicating whether to serialize the ShowColorPreviewBox property.</returns>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
        public bool ShouldSerializeShowColorPreviewBox()
        {
            return DefaultableBoolean.Default != this.showColorPreviewBox;
        }

        /// <summary>
        /// Resets the ShowColorPreviewBox property to its default value.
        /// </summary>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
        public void ResetShowColorPreviewBox()
        {
            this.ShowColorPreviewBox = DefaultableBoolean.Default;
        }
        #endregion

		#region ShowCustomColors
	
		/// <summary>
		/// Determines if the custom colors grid should be displayed. 		
		/// </summary>
		[LocalizedDescription("LD_UltraPaletteInfo_P_ShowCustomColors")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean ShowCustomColors
		{
			get
			{
				return this.showCustomColors;
			}
			set
			{
                if (this.showCustomColors == value)
                    return;

				Utilities.VerifyEnumIsValid( value, "ShowCustomColors" );

				this.showCustomColors = value;
				this.NotifyPropChange( PaletteInfoPropertyIds.ShowCustomColors );
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether to serialize the ShowCustomColors property.
		/// </summary>
		/// <returns>A boolean indicating whether to serialize the ShowCustomColors property.</returns>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeShowCustomColors()
		{
			return DefaultableBoolean.Default != this.showCustomColors;
		}

		/// <summary>
		/// Resets the ShowCustomColors property to its default value.
		/// </summary>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public void ResetShowCustomColors()
		{
			this.ShowCustomColors = DefaultableBoolean.Default;
		}
		#endregion

		#region ShowHexColorTextBox

		/// <summary>
		/// Determines if the text box for entering the Hexadecimal color value should be displayed. 		
		/// </summary>
		[LocalizedDescription("LD_UltraPaletteInfo_P_ShowHexColorTextBox")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean ShowHexColorTextBox
		{
			get
			{
				return this.showHexColorTextBox;
			}
			set
			{
                if (this.showHexColorTextBox == value)
                    return;

				Utilities.VerifyEnumIsValid( value, "ShowHexColorTextBox" );

				this.showHexColorTextBox = value;
				this.NotifyPropChange( PaletteInfoPropertyIds.ShowHexColorTextBox );
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether to serialize the ShowHexColorTextBox property.
		/// </summary>
		/// <returns>A boolean indicating whether to serialize the ShowHexColorTextBox property.</returns>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeShowHexColorTextBox()
		{
			return DefaultableBoolean.Default != this.showHexColorTextBox;
		}

		/// <summary>
		/// Resets the ShowHexColorTextBox property to its default value.
		/// </summary>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public void ResetShowHexColorTextBox()
		{
			this.ShowHexColorTextBox = DefaultableBoolean.Default;
		}
		#endregion

		#region ShowOptionsButton

		/// <summary>
		/// Determines if the options button should be displayed. 		
		/// </summary>
		[LocalizedDescription("LD_UltraPaletteInfo_P_ShowOptionsButton")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean ShowOptionsButton
		{
			get
			{
				return this.showOptionsButton;
			}
			set
			{
                if (this.showOptionsButton == value)
                    return;

				Utilities.VerifyEnumIsValid( value, "ShowOptionsButton" );

				this.showOptionsButton = value;
				this.NotifyPropChange( PaletteInfoPropertyIds.ShowOptionsButton );
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether to serialize the ShowOptionsButton property.
		/// </summary>
		/// <returns>A boolean indicating whether to serialize the ShowOptionsButton property.</returns>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeShowOptionsButton()
		{
			return DefaultableBoolean.Default != this.showOptionsButton;
		}

		/// <summary>
		/// Resets the ShowOptionsButton property to its default value.
		/// </summary>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public void ResetShowOptionsButton()
		{
			this.ShowOptionsButton = DefaultableBoolean.Default;
		}
		#endregion

		#region ShowSecondaryColor

		/// <summary>
		/// Determines if the secondary color is displayed. 		
		/// </summary>
		[LocalizedDescription("LD_UltraPaletteInfo_P_ShowSecondaryColor")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean ShowSecondaryColor
		{
			get
			{
				return this.showSecondaryColor;
			}
			set
			{
                if (this.showSecondaryColor == value)
                    return;

				Utilities.VerifyEnumIsValid( value, "ShowSecondaryColor" );

				this.showSecondaryColor = value;
				this.NotifyPropChange( PaletteInfoPropertyIds.ShowSecondaryColor );
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether to serialize the ShowSecondaryColor property.
		/// </summary>
		/// <returns>A boolean indicating whether to serialize the ShowSecondaryColor property.</returns>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeShowSecondaryColor()
		{
			return DefaultableBoolean.Default != this.showSecondaryColor;
		}

		/// <summary>
		/// Resets the ShowSecondaryColor property to its default value.
		/// </summary>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public void ResetShowSecondaryColor()
		{
			this.ShowSecondaryColor = DefaultableBoolean.Default;
		}
		#endregion

		#region ShowSwapButton
	
		/// <summary>
		/// Determines if the swap button should be displayed. 		
		/// </summary>
		[LocalizedDescription("LD_UltraPaletteInfo_P_ShowSwapButton")]
		[LocalizedCategory("LC_Appearance")]
		public DefaultableBoolean ShowSwapButton
		{
			get
			{
				return this.showSwapButton;
			}
			set
			{
                if (this.showSwapButton == value)
                    return;

				Utilities.VerifyEnumIsValid( value, "ShowSwapButton" );

				this.showSwapButton = value;
				this.NotifyPropChange( PaletteInfoPropertyIds.ShowSwapButton );
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether to serialize the ShowSwapButton property.
		/// </summary>
		/// <returns>A boolean indicating whether to serialize the ShowSwapButton property.</returns>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeShowSwapButton()
		{
			return DefaultableBoolean.Default != this.showSwapButton;
		}

		/// <summary>
		/// Resets the ShowSwapButton property to its default value.
		/// </summary>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public void ResetShowSwapButton()
		{
			this.ShowSwapButton = DefaultableBoolean.Default;
		}
		#endregion
	
		#region ViewStyle
		/// <summary>
		/// Determines what elements of the color picker are displayed. 
		/// </summary>
		[LocalizedDescription("LD_UltraPaletteInfo_P_ViewStyle")]
		[LocalizedCategory("LC_Appearance")]
		public ColorPaletteViewStyle ViewStyle
		{
			get
			{
				return this.viewStyle;
			}
			set
			{
                if (this.viewStyle == value)
                    return;

				Utilities.VerifyEnumIsValid( value, "ViewStyle" );

                this.viewStyle = value;
				this.NotifyPropChange( PaletteInfoPropertyIds.ViewStyle );
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether to serialize the ViewStyle property.
		/// </summary>
		/// <returns>A boolean indicating whether to serialize the ViewStyle property.</returns>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public bool ShouldSerializeViewStyle()
		{
            return ColorPaletteViewStyle.Combined != this.viewStyle;
		}

		/// <summary>
		/// Resets the ViewStyle property to its default value.
		/// </summary>
        [ EditorBrowsable ( EditorBrowsableState.Never ) ]
		public void ResetViewStyle()
		{
            this.ViewStyle = ColorPaletteViewStyle.Combined;
		}

		#endregion ViewStyle

		#endregion //Properties	

		#region Methods 

		#region Public Methods

        #region Serialization

        /// <summary>
        /// Loads the settings from the specified stream. 
        /// </summary>
        /// <param name="stream">A stream to load the settings from. (I.e. a FileStream open to a PaletteInfo serialized in binary format, or a MemoryStream that was previously filled with the PaletteInfo.)</param>
        /// <param name="categories">A PaletteInfoCategories flag indicating which categories of settings to load.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities", Justification = "BinaryFormatter will block Deserialize from accepting non-serializable types.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2122:Do not indirectly expose methods with link demands",
            Justification = "This code is closing down on the streams created.")]
        public void Load(System.IO.Stream stream, PaletteInfoCategories categories)
        {
            // With None, the method returns before reading, so the stream position does not move.
            if (categories == PaletteInfoCategories.None)
                return;

            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Context = new StreamingContext(StreamingContextStates.Persistence, categories);

            UltraPaletteInfoStreamer paletteInfoStreamer = null;
            formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            // Type resolution during deserialization goes through the Binder from
            // Infragistics.Win.Serialization rather than the formatter's default lookup.
            formatter.Binder = new Win.Serialization.Binder();

            // With the `as` cast, a root object of any other type yields null. The load then
            // applies nothing and reports no error.
            paletteInfoStreamer = formatter.Deserialize(stream) as UltraPaletteInfoStreamer;

            if (paletteInfoStreamer != null)
                this.DeserializationHelper(paletteInfoStreamer, categories);
        }

        /// <summary>
        /// Loads the settings from the specified file. 
        /// </summary>
        /// <param name="filename">A string containing the name of the file to load the settings from, including the path to the file.</param>
        /// <param name="categories">A PaletteInfoCategories flag indicating which categories of settings to load.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities", Justification = "BinaryFormatter will block Deserialize from accepting non-serializable types.")]
        public void Load(string filename, PaletteInfoCategories categories)
        {
            // FileMode.Open throws if the file does not exist.
            FileStream stream = new FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);

            try
            {
                this.Load(stream, categories);
            }
            finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// Saves the settings to a stream.
        /// </summary>
        /// <param name="stream">A stream to save the settings to.</param>
        /// <param name="categories">A PaletteInfoCategories flag indicating which categories of settings to save.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities", Justification = "BinaryFormatter will block Deserialize from accepting non-serializable types.")]
        public void Save(System.IO.Stream stream, PaletteInfoCategories categories)
        {
            // With None, nothing is written to the stream at all, not even an empty document.
            if (categories == PaletteInfoCategories.None)
                return;

            // The streamer takes a snapshot of only the requested categories.
            UltraPaletteInfoStreamer paletteInfoStreamer = new UltraPaletteInfoStreamer(this, categories);
            BinaryFormatter formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Persistence));

            // The categories travel in StreamingContext.Context. SerializationHelper reads them
            // from there, so this replaces the context passed to the constructor above.
            formatter.Context = new StreamingContext(StreamingContextStates.Persistence, categories);
            // Simple assembly style does not require the reading assembly's version to match the
            // one that wrote the data.
            formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;

            formatter.Serialize(stream, paletteInfoStreamer);
        }

        /// <summary>
        /// Saves the settings to a file.
        /// </summary>
        /// <param name="filename">A string containing the name of the file to save the settings to, including the path to the file.</param>
        /// <param name="categories">A PaletteInfoCategories flag indicating which categories of settings to save.</param>
        public void Save(string filename, PaletteInfoCategories categories)
        {
            // FileMode.Create overwrites an existing file.
            FileStream stream = new FileStream(filename, System.IO.FileMode.Create, System.IO.FileAccess.Write);

            try
            {
                this.Save(stream, categories);
            }
            finally
            {
                stream.Close();
            }
        }
		#endregion //Serialization

		#region AddCustomColor/InsertCustomColor/RemoveCustomColorAt

		/// <summary>
		/// Adds a custom color to the end of the CustomColors collection.
		/// </summary>
		/// <param name="color">The color to add.</param>
		public void AddCustomColor( Color color )
		{
            // Appending goes through InsertCustomColor, so Before and After events fire for
            // appends too. For example, with 3 colors the new one goes in at index 3.
            this.InsertCustomColor( this.CustomColors.Count, color );
		}

		/// <summary>
		/// Inserts a custom color at the specified index.
		/// </summary>
		/// <param name="index">The index at which to add the new custom color. Must be between 0 and UltraColorPalette.CustomColors.Count.</param>
		/// <param name="color">The color to insert.</param>
		public void InsertCustomColor( int index, Color color )
		{
			// Handlers may set Cancel. A cancelled insert changes nothing and raises no After
			// event.
			BeforeCustomColorsChangedEventArgs e = new BeforeCustomColorsChangedEventArgs( CustomColorsChangeType.ColorAdded, color, index );
			this.FireEvent( PaletteInfoEventIds.BeforeCustomColorsChanged, e );

			if ( false == e.Cancel )
			{
				// The After event is raised only if Insert returns normally.
				this.CustomColors.Insert( index, color );
			
				AfterCustomColorsChangedEventArgs e2 = new AfterCustomColorsChangedEventArgs( CustomColorsChangeType.ColorAdded, color, index );
				this.FireEvent( PaletteInfoEventIds.AfterCustomColorsChanged, e2 );
			}
		}
		
		/// <summary>
		/// Removes a custom color at the specified index.
		/// </summary>
		/// <param name="index">The index of the custom color to remove. Must be between and UltraColorPalette.CustomColors.Count minus 1.</param>
		public void RemoveCustomColorAt( int index )
		{	
			// The color is read before the Before event so handlers can see what is about to be
			// removed.
			Color color = this.CustomColors[ index ];
		
			BeforeCustomColorsChangedEventArgs e = new BeforeCustomColorsChangedEventArgs( CustomColorsChangeType.ColorRemoved, color, index );
			this.FireEvent( PaletteInfoEventIds.BeforeCustomColorsChanged, e );

			if ( false == e.Cancel )
			{
				this.CustomColors.RemoveAt( index );
			
				// Reports the same color and index that the Before event carried, both captured
				// before the removal.
				AfterCustomColorsChangedEventArgs e2 = new AfterCustomColorsChangedEventArgs( CustomColorsChangeType.ColorRemoved, color, index );
				this.FireEvent( PaletteInfoEventIds.AfterCustomColorsChanged, e2 );
			}
		}
		#endregion

        #region Reset
        /// <summary>
        /// Resets the settings of the UltraPaletteInfo.
        /// </summary>
        public void Reset()
        {   
            // Each reset goes through a setter, so a notification fires only for values that
            // actually change. ResetToDefaultPalette rebuilds the grid rows and columns.
            this.ResetAllowAlpha();
            this.ResetAppearance();            
            this.ResetBorderStyle();            
            this.ResetColorComponents();
            this.ResetColorGrabberZoomAreaLocation();
            this.ResetColumnWidth();
            this.ResetCustomColors();
            this.ResetCustomPaletteAppearance();
            this.ResetLabelAppearance();
            this.ResetRowHeight();
            this.ResetShowColorGrabber();
            this.ResetShowCustomColors();
            this.ResetShowOptionsButton();
            this.ResetShowSecondaryColor();
            this.ResetShowSwapButton();
            this.ResetTextBoxAppearance();
            this.ResetToDefaultPalette();
            this.ResetViewStyle();
			this.ResetShowColorPreviewBox();
			this.ResetShowHexColorTextBox();
        }

        /// <summary>
        /// Resets the UltraColorPalette to the default layout of color.
        /// </summary>
        public void ResetToDefaultPalette()
        {
            // Both collections are cleared and rebuilt, giving 10 rows by 7 columns whatever their
            // previous shape. The lazily created collections start at 7 by 7 instead.
            this.Rows.Clear();
            this.Columns.Clear();
            int rows = 10;
            int columns = 7;

            // Every column except the first gets a SpacingBefore of 2, so the first column sits
            // flush.
            for (int i = 0; i < columns; i++)
            {
                GridPaletteColumn newColumn = this.Columns.Add();

                if (0 != i)
                    newColumn.SpacingBefore = 2;
            }

            // Rows are added after all seven columns exist. The assignments below fill cells 0 to
            // 6 of each row.
            for (int i = 0; i < rows; i++)
            {
                GridPaletteRow newRow = this.Rows.Add();

                if (0 != i)
                    newRow.SpacingBefore = 2;
            }

            // The three-argument FromArgb gives full alpha (255) to every default color. Row 0
            // runs from black (0, 0, 0) to white (255, 255, 255).
            this.Rows[0][0] = System.Drawing.Color.FromArgb(0, 0, 0);
            this.Rows[0][1] = System.Drawing.Color.FromArgb(147, 153, 156);
            this.Rows[0][2] = System.Drawing.Color.FromArgb(185, 192, 197);
            this.Rows[0][3] = System.Drawing.Color.FromArgb(216, 216, 221);
            this.Rows[0][4] = System.Drawing.Color.FromArgb(235, 235, 238);
            this.Rows[0][5] = System.Drawing.Color.FromArgb(245, 245, 248);
            this.Rows[0][6] = System.Drawing.Color.FromArgb(255, 255, 255);

            this.Rows[1][0] = System.Drawing.Color.FromArgb(102, 0, 6);
            this.Rows[1][1] = System.Drawing.Color.FromArgb(145, 0, 5);
            this.Rows[1][2] = System.Drawing.Color.FromArgb(207, 0, 15);
            this.Rows[1][3] = System.Drawing.Color.FromArgb(203, 32, 46);
            this.Rows[1][4] = System.Drawing.Color.FromArgb(215, 80, 91);
            this.Rows[1][5] = System.Drawing.Color.FromArgb(236, 153, 159);
            this.Rows[1][6] = System.Drawing.Color.FromArgb(245, 204, 207);

            this.Rows[2][0] = System.Drawing.Color.FromArgb(124, 55, 19);
            this.Rows[2][1] = System.Drawing.Color.FromArgb(176, 77, 24);
            this.Rows[2][2] = System.Drawing.Color.FromArgb(242, 121, 53);
            this.Rows[2][3] = System.Drawing.Color.FromArgb(238, 129, 69);
            this.Rows[2][4] = System.Drawing.Color.FromArgb(242, 159, 111);
            this.Rows[2][5] = System.Drawing.Color.FromArgb(250, 201, 174);
            this.Rows[2][6] = System.Drawing.Color.FromArgb(252, 228, 215);

            this.Rows[3][0] = System.Drawing.Color.FromArgb(127, 106, 16);
            this.Rows[3][1] = System.Drawing.Color.FromArgb(181, 152, 20);
            this.Rows[3][2] = System.Drawing.Color.FromArgb(244, 208, 63);
            this.Rows[3][3] = System.Drawing.Color.FromArgb(246, 217, 101);
            this.Rows[3][4] = System.Drawing.Color.FromArgb(248, 227, 140);
            this.Rows[3][5] = System.Drawing.Color.FromArgb(251, 236, 178);
            this.Rows[3][6] = System.Drawing.Color.FromArgb(253, 246, 217);

            this.Rows[4][0] = System.Drawing.Color.FromArgb(66, 109, 54);
            this.Rows[4][1] = System.Drawing.Color.FromArgb(92, 154, 75);
            this.Rows[4][2] = System.Drawing.Color.FromArgb(135, 211, 124);
            this.Rows[4][3] = System.Drawing.Color.FromArgb(145, 215, 126);                        
            this.Rows[4][4] = System.Drawing.Color.FromArgb(171, 225, 157);
            this.Rows[4][5] = System.Drawing.Color.FromArgb(198, 234, 189);
            this.Rows[4][6] = System.Drawing.Color.FromArgb(231, 246, 229);

            this.Rows[5][0] = System.Drawing.Color.FromArgb(23, 82, 38);
            this.Rows[5][1] = System.Drawing.Color.FromArgb(31, 115, 52);
            this.Rows[5][2] = System.Drawing.Color.FromArgb(38, 166, 91);
            this.Rows[5][3] = System.Drawing.Color.FromArgb(71, 172, 101);
            this.Rows[5][4] = System.Drawing.Color.FromArgb(110, 193, 137);
            this.Rows[5][5] = System.Drawing.Color.FromArgb(154, 212, 173);
            this.Rows[5][6] = System.Drawing.Color.FromArgb(212, 237, 222);

            this.Rows[6][0] = System.Drawing.Color.FromArgb(27, 71, 114);
            this.Rows[6][1] = System.Drawing.Color.FromArgb(36, 100, 162);
            this.Rows[6][2] = System.Drawing.Color.FromArgb(52, 152, 219);
            this.Rows[6][3] = System.Drawing.Color.FromArgb(80, 155, 223);
            this.Rows[6][4] = System.Drawing.Color.FromArgb(118, 179, 231);
            this.Rows[6][5] = System.Drawing.Color.FromArgb(160, 204, 240);
            this.Rows[6][6] = System.Drawing.Color.FromArgb(214, 234, 248);

            this.Rows[7][0] = System.Drawing.Color.FromArgb(32, 47, 91);
            this.Rows[7][1] = System.Drawing.Color.FromArgb(42, 66, 127);
            this.Rows[7][2] = System.Drawing.Color.FromArgb(68, 108, 179);
            this.Rows[7][3] = System.Drawing.Color.FromArgb(88, 116, 184);
            this.Rows[7][4] = System.Drawing.Color.FromArgb(126, 149, 201);
            this.Rows[7][5] = System.Drawing.Color.FromArgb(166, 182, 220);
            this.Rows[7][6] = System.Drawing.Color.FromArgb(218, 226, 240);

            this.Rows[8][0] = System.Drawing.Color.FromArgb(46, 19, 75);
            this.Rows[8][1] = System.Drawing.Color.FromArgb(63, 24, 106);
            this.Rows[8][2] = System.Drawing.Color.FromArgb(102, 51, 152);
            this.Rows[8][3] = System.Drawing.Color.FromArgb(113, 69, 161);
            this.Rows[8][4] = System.Drawing.Color.FromArgb(145, 110, 184);
            this.Rows[8][5] = System.Drawing.Color.FromArgb(180, 155, 207);
            this.Rows[8][6] = System.Drawing.Color.FromArgb(243, 239, 248);

            this.Rows[9][0] = System.Drawing.Color.FromArgb(78, 17, 65);
            this.Rows[9][1] = System.Drawing.Color.FromArgb(104, 23, 87);
            this.Rows[9][2] = System.Drawing.Color.FromArgb(131, 29, 109);
            this.Rows[9][3] = System.Drawing.Color.FromArgb(156, 74, 138);
            this.Rows[9][4] = System.Drawing.Color.FromArgb(181, 120, 167);
            this.Rows[9][5] = System.Drawing.Color.FromArgb(205, 165, 197);
            this.Rows[9][6] = System.Drawing.Color.FromArgb(230, 210, 226);
        }


        #endregion // Reset
        #endregion Public Methods	

		#region Protected Methods

		/// <summary>
		/// Fires the specified event
		/// </summary>
		internal void FireEvent(PaletteInfoEventIds id, EventArgs e)
		{
			// A disabled event returns before the in-progress count is touched.
			if ( false == this.EventManager.CanFireEvent(id) )
				return;

			// An undefined id also returns without touching the in-progress count.
			if ( false == Enum.IsDefined( typeof( PaletteInfoEventIds ), id ) ) 
				return;			

			// flag event as in progress
			//
			this.EventManager.IncrementInProgress(id);
	
			// The finally block keeps IncrementInProgress and DecrementInProgress balanced even
			// when a handler throws.
			try
			{
				switch(id)
				{
					case PaletteInfoEventIds.BeforeCustomColorsChanged:
						// If e is not of the matching args type, the `as` cast gives null and the
						// On method throws ArgumentNullException.
						this.OnBeforeCustomColorsChanged( e as BeforeCustomColorsChangedEventArgs );
						break;
					case PaletteInfoEventIds.AfterCustomColorsChanged:
						this.OnAfterCustomColorsChanged( e as AfterCustomColorsChangedEventArgs );
						break;
				}
			}
			finally
			{
				this.EventManager.DecrementInProgress(id);
			}
		}
		#endregion Protected Methods

		#region Internal Methods
	
		/// <summary>
		/// Called by shared serialization methods to serialize instance data members.
		/// </summary>		
		protected internal virtual void SerializationHelper( SerializationInfo info , StreamingContext context )
		{
			#region Check Context

            // A context that carries no PaletteInfoCategories falls back to All, so every category
            // is written.
            PaletteInfoCategories categories = PaletteInfoCategories.All;

            if (context.Context is PaletteInfoCategories)
                categories = (PaletteInfoCategories)context.Context;

            // Each test passes only when all bits of that category are set in categories.
            bool serializeSettings = (PaletteInfoCategories.Settings == (categories & PaletteInfoCategories.Settings));
            bool serializeAppearances = (PaletteInfoCategories.Appearances == (categories & PaletteInfoCategories.Appearances));
            bool serializeGridPalette = (PaletteInfoCategories.GridPalette == (categories & PaletteInfoCategories.GridPalette));
            bool serializeCustomColors = (PaletteInfoCategories.CustomColors == (categories & PaletteInfoCategories.CustomColors));
			#endregion Check Context
			
			#region Settings
            // Only non-default values are written. Anything missing from the stream was at its
            // default when saved.
            if (serializeSettings)
            {
                if (this.ShouldSerializeAllowAlpha())
                    Utils.SerializeProperty(info, "AllowAlpha", this.allowAlpha);

                if (this.ShouldSerializeBorderStyle())
                    Utils.SerializeProperty(info, "BorderStyle", this.borderStyle);

                if (this.ShouldSerializeColorComponents())
                    Utils.SerializeProperty(info, "ColorComponents", this.colorComponents);

                if (this.ShouldSerializeColorGrabberZoomAreaLocation())
                    Utils.SerializeProperty(info, "ColorGrabberZoomAreaLocation", this.colorGrabberZoomAreaLocation);			

                if (this.ShouldSerializeShowColorGrabber())
                    Utils.SerializeProperty(info, "ShowColorGrabber", this.showColorGrabber);

                if (this.ShouldSerializeShowCustomColors())
                    Utils.SerializeProperty(info, "ShowCustomColors", this.showCustomColors);

                if (this.ShouldSerializeShowOptionsButton())
                    Utils.SerializeProperty(info, "ShowOptionsButton", this.showOptionsButton);

                if (this.ShouldSerializeShowSecondaryColor())
                    Utils.SerializeProperty(info, "ShowSecondaryColor", this.showSecondaryColor);

				if (this.ShouldSerializeShowSwapButton())
                    Utils.SerializeProperty(info, "ShowSwapButton", this.showSwapButton);

				if (this.ShouldSerializeShowColorPreviewBox())
                    Utils.SerializeProperty(info, "ShowColorPreviewBox", this.showColorPreviewBox);

				if (this.ShouldSerializeShowHexColorTextBox())
    				Utils.SerializeProperty(info, "ShowHexColorTextBox", this.showHexColorTextBox);

                if (this.ShouldSerializeViewStyle())
                    Utils.SerializeProperty(info, "ViewStyle", this.viewStyle);
            }
			#endregion //Settings

			#region Appearances			
            // The field is tested instead of the AppearancesManager property, so saving never
            // creates an empty manager just to find it has nothing to write.
            if (serializeAppearances &&
                null != this.appearancesManager &&
                this.appearancesManager.ShouldSerialize())
				Utils.SerializeProperty( info, "AppearancesManager", this.appearancesManager );
            #endregion Appearances

			#region Grid Palette
            if (serializeGridPalette)
            {
                if (this.ShouldSerializeColumnWidth())
                    Utils.SerializeProperty(info, "ColumnWidth", this.columnWidth);

                if (this.ShouldSerializeColumns())
                    Utils.SerializeProperty(info, "Columns", this.columns);

                if (this.ShouldSerializeRowHeight())
                    Utils.SerializeProperty(info, "RowHeight", this.rowHeight);

                if (this.ShouldSerializeRows())
                    Utils.SerializeProperty(info, "Rows", this.rows);
            }
			#endregion //Grid Palette            

            #region Custom Colors
            if (serializeCustomColors)
            {
                if (this.ShouldSerializeCustomColors())
                    Utils.SerializeProperty(info, "CustomColors", this.customColors);
            }
            #endregion Custom Colors
        }
		#endregion Internal Methods

		#region Private Methods
	
		/// <summary>
		/// Indicates whether any properties have been modified from their default values.
		/// </summary>
		/// <returns>True if any properties have been modified from their default values.</returns>
		protected internal bool ShouldSerialize()
		{
			// The manager field is tested directly so this check never creates one. Every other
			// term only compares values already held.
			return this.ShouldSerializeAllowAlpha() ||
				(null != this.appearancesManager && this.appearancesManager.ShouldSerialize()) ||
				this.ShouldSerializeBorderStyle() ||
				this.ShouldSerializeColorComponents() ||
				this.ShouldSerializeColorGrabberZoomAreaLocation() ||
				this.ShouldSerializeColumnWidth() ||
				this.ShouldSerializeColumns() ||
				this.ShouldSerializeCustomColors() ||
				this.ShouldSerializeRowHeight() ||
				this.ShouldSerializeRows() ||
				this.ShouldSerializeShowColorGrabber() ||
				this.ShouldSerializeShowCustomColors() ||
				this.ShouldSerializeShowOptionsButton() ||
				this.ShouldSerializeShowSecondaryColor() ||
				this.ShouldSerializeShowSwapButton() ||
				this.ShouldSerializeViewStyle();
		}


		#endregion //Private Methods

		#endregion //Methods

		#region Events

		/// <summary>
        /// Invoked after the <see cref="UltraColorPalette.CustomColors"/> changes.
        /// </summary>
        [LocalizedDescription("LD_UltraColorPalette_E_AfterCustomsColorChanged")]
        public event EventHandler<AfterCustomColorsChangedEventArgs> AfterCustomColorsChanged
        {
            add { this.Events.AddHandler(EVENT_AFTERCUSTOMCOLORSCHANGED, value); }
            remove { this.Events.RemoveHandler(EVENT_AFTERCUSTOMCOLORSCHANGED, value); }
        }

        /// <summary>
        /// Invoked before the <see cref="UltraColorPalette.CustomColors"/> changes.
        /// </summary>
        [LocalizedDescription("LD_UltraColorPalette_E_BeforeCustomsColorChanged")]
        public event EventHandler<BeforeCustomColorsChangedEventArgs> BeforeCustomColorsChanged
        {
            add { this.Events.AddHandler(EVENT_BEFORECUSTOMCOLORSCHANGED, value); }
            remove { this.Events.RemoveHandler(EVENT_BEFORECUSTOMCOLORSCHANGED, value); }
        }

		#endregion //Events

		#region EventTriggers

		#region OnAfterCustomColorsChanged

		/// <summary>
		/// Invoked after the <see cref="UltraColorPalette.CustomColors"/> changes.
		/// </summary>
		/// <param name="e">An <see cref="AfterCustomColorsChangedEventArgs"/> object that contains the event data.</param>
		protected internal virtual void	OnAfterCustomColorsChanged( AfterCustomColorsChangedEventArgs e )
		{
			// A null argument throws rather than raising the event with null.
			if ( null == e )
				throw new ArgumentNullException("e");

			// Handlers run in the order they were added and all share e. In the Before event, a
			// later handler sees the Cancel value left by an earlier one.
			EventHandler<AfterCustomColorsChangedEventArgs> eventDelegate = (EventHandler<AfterCustomColorsChangedEventArgs>)this.Events[ EVENT_AFTERCUSTOMCOLORSCHANGED ];

			if ( eventDelegate != null )
				eventDelegate(this, e);
		}
		#endregion OnAfterCustomColorsChanged

		#region OnBeforeCustomColorsChanged

		/// <summary>
		/// Invoked before the <see cref="UltraColorPalette.CustomColors"/> changes.
		/// </summary>
		/// <param name="e">A <see cref="BeforeCustomColorsChangedEventArgs"/> object that contains the event data.</param>
		protected internal virtual void	OnBeforeCustomColorsChanged( BeforeCustomColorsChangedEventArgs e )
		{
			// A null argument throws rather than raising the event with null.
			if ( null == e )
				throw new ArgumentNullException("e");

			// Handlers run in the order they were added and all share e, so a later handler sees
			// the Cancel value left by an earlier one.
			EventHandler<BeforeCustomColorsChangedEventArgs> eventDelegate = (EventHandler<BeforeCustomColorsChangedEventArgs>)this.Events[ EVENT_BEFORECUSTOMCOLORSCHANGED ];

			if ( eventDelegate != null )
				eventDelegate(this, e);
		}
		#endregion OnBeforeCustomColorsChanged

		#endregion //EventTriggers

		#region Initializers

		#region CustomColors_CollectionChanged

		private void CustomColors_CollectionChanged( object sender, EventArgs e )
		{
			// Any change in the collection, including Clear and Add during loading, becomes a
			// single CustomColors prop change.
			this.NotifyPropChange( PaletteInfoPropertyIds.CustomColors );
		}
		#endregion //CustomColors_CollectionChanged

		#region OnBeginInit
		/// <summary>
		/// Invokes just after the Init method is invoked.
		/// </summary>
		protected virtual void OnBeginInit() 
		{
		}
		#endregion

		#region OnEndInit
		/// <summary>
		/// Invokes just after the EndInit method is invoked.
		/// </summary>
		protected virtual void OnEndInit() 
		{
		}
		#endregion

		#region ISupportInitialize Helper Functions
		#region ISupportInitialize.BeginInit()
		/// <summary>
		/// Both ISupportInitialize calls only forward to virtual hooks that are empty here.
		/// </summary>
		void System.ComponentModel.ISupportInitialize.BeginInit()
		{
			this.OnBeginInit();
		}
		#endregion

		#region ISupportInitialize.EndInit()
		void System.ComponentModel.ISupportInitialize.EndInit()
		{
			this.OnEndInit();
		}
		#endregion
		#endregion // ISupportInitialize Helper Functions

		#endregion Initializers

		#region Dispose
		/// <summary>
		/// Releases all the resources used by the UltraPaletteInfo.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The base Dispose runs first. The sub-objects are then unhooked so they no longer
			// feed OnSubObjectPropChanged.
			base.Dispose (disposing);

			if ( null != this.rows )
			{	
				// Unhooked before Dispose, so changes the collection raises while disposing do not
				// reach this component.
				this.rows.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
				this.rows.Dispose();
			}

			if ( null != this.columns )
			{	
				// Unhooked before Dispose, so changes the collection raises while disposing do not
				// reach this component.
				this.columns.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
				this.columns.Dispose();
			}

			if ( null != this.appearancesManager )
				this.appearancesManager.Dispose();			

            // Custom colors are only unhooked from CustomColors_CollectionChanged here.
            if (null != this.customColors)
                this.customColors.CollectionChanged -= new EventHandler(CustomColors_CollectionChanged);
        }
		#endregion Dispose
		
		#region OnPropertyChanged

		/// <summary>
		/// Called when a control property has been changed.
		/// </summary>
		/// <param name="e">A PropertyChangedArgs that describes what property has been changed</param>
		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			base.OnPropertyChanged (e);
		}

		#endregion OnPropertyChanged

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when something in a subobject of this control changes
		/// </summary>
		/// <exclude/>
		/// <param name="propChange">Indicates change that has occurred.</param>
		protected virtual void OnSubObjectPropChanged( PropChangeInfo propChange )
		{   
            // A change in the columns makes every row verify its colors against them. The change
            // then also goes out as a PaletteInfo change below.
            if (null != this.columns &&
                propChange.Source == this.columns)
                this.VerifyRowCells();

			// Appearance changes are re-raised under their own prop id and return early, so they
			// are not also sent as a PaletteInfo change.
			if ( null != this.appearancesManager && propChange.Source == this.appearancesManager )
			{
				this.NotifyPropChange( propChange.PropId );
				return;
			}

			// All other sub-object changes are wrapped as a PaletteInfo change that carries the
			// original PropChangeInfo.
			this.NotifyPropChange( ColorPalettePropertyIds.PaletteInfo, propChange );
		}
		#endregion OnSubObjectPropChanged

		#region CreateAppearancesManager
	
		private void CreateAppearancesManager()
		{		
			// Uses the same id list that DeserializationHelper passes to a loaded manager.
			System.Enum[] enums = UltraPaletteInfo.AppearancesManagerPropIds;

			this.appearancesManager = new AppearancesManager( enums );
			this.appearancesManager.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.OnSubObjectPropChanged );
		}
		#endregion //CreateAppearancesManager

        private void VerifyRowCells()
        {
            // If rows were never created or are empty there is nothing to verify, and the
            // collection is not created by asking.
            if (false == this.HasRows)
                return;

            foreach (GridPaletteRow row in this.Rows)
                row.VerifyColors(false);
        }

		#endregion //Methods

		#region AppearanceIds

		/// <summary>
		/// Keep this order in step with AppearancesManagerPropIds, since each value is cast to int
		/// to select an appearance.
		/// </summary>
		private enum AppearanceIds
		{
			Appearance,
			LabelAppearance,
            TextBoxAppearance,
            CustomPaletteAppearance,
			GridPaletteRowLabelAppearance,
			GridPaletteRowSeparatorAppearance,
			GridPaletteRowSingleButtonAppearance,
			GridPaletteRowSingleButtonHotTrackingAppearance
		}
		#endregion //AppearanceIds

        #region IDeserializationCallback Members

        /// <summary>
        /// Method is called after object is deserialized.
        /// Enables custom initialization code to run after an object is deserialized.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj", Justification = "OnDeserialization is an Microsoft mandated Interface method")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1801:ReviewUnusedParameters", MessageId = "obj"),
        System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2", Justification = "OnDeserialization is an Microsoft mandated Interface method")]
        protected virtual void OnDeserialization()
        {
            // The field is checked so deserialization does not create a default row collection.
            // Rows pass true here, whereas a column change passes false.
            if (null != this.rows)
                foreach (GridPaletteRow row in this.Rows)
                    row.VerifyColors(true);
        }

        #region IDeserializationCallback.OnDeserialization

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "sender", Justification = "OnDeserialization is an Microsoft mandated Interface method")]
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            // Forwards to the virtual overload so derived classes can extend the post-load checks.
            this.OnDeserialization();
        }
        #endregion IDeserializationCallback.OnDeserialization                

        #endregion IDeserializationCallback Members
    }
}
