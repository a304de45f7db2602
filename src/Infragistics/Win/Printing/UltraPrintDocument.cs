#region Using directives

using System;
using System.IO;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using System.ComponentModel;
using System.Drawing.Printing;
using System.ComponentModel.Design;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Text;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;

#endregion // Using directives

namespace Infragistics.Win.Printing
{
    #region UltraPrintDocument Class

    /// <summary>
    /// UltraPrintDocument is a component that supports printing capabilities.
    /// </summary>
    /// <seealso cref="PrintDocument"/>
    [ToolboxBitmap(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraPrintDocument.png")]
    [Designer("Infragistics.Win.Printing.UltraPrintDocumentDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]
    [UltraLicense("UltraPrintDocument")]
    [DefaultEvent("PagePrinting")]
    [LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
    [LocalizedDescription("LD_UltraPrintDocument")]
    public class UltraPrintDocument : PrintDocument, Infragistics.Shared.IUltraLicensedComponent, IPersistComponentSettings
    {
        #region Private Vars

        // Flag set to True when print is in progress
        private bool isPrinting;
        /// <summary>
        /// PageNumber holds this value whenever no print is running.
        /// </summary>
        private const int NoCurrentPageNumber = -1;
        private PageSection page;
        private PageSection pageBody;
        private HeaderFooterPageSection header;
        private HeaderFooterPageSection footer;
        /// <summary>
        /// MinValue means no print is running; OnPrintStarted sets the real start time.
        /// </summary>
        private DateTime printStartTime = DateTime.MinValue;
        private int pageNumber = NoCurrentPageNumber;

        internal const string UltraGridStylePageNumberToken = "<#>";
        internal const string UltraGridStyleTotalPagesToken = "<##>";

        public static readonly string PageNumberToken = "[Page #]";

        public static readonly string DatePrintedToken = "[Date Printed]";

        public static readonly string UserNameToken = "[User Name]";

        public static readonly string TimePrintedToken = "[Time Printed]";

        public static readonly string TotalPagesToken = "[Total Pages]";

        private IContainer container = null;

        private ColorRenderMode printColorKind = ColorRenderMode.Color;

        private UltraLicense license = null;
        private SubObjectPropChangeEventHandler subObjectPropChangeHandler = null;

        private AppearanceHolder appearanceHolder = null;

        /// <summary>
        /// These are keys into the Component.Events list. Each key is a distinct object, so no two
        /// events share a handler list.
        /// </summary>
        private static readonly object EVENT_PROPERTYCHANGED =		new object();
        private static readonly object EVENT_PAGEPRINTING =			new object();
        private static readonly object EVENT_PAGEPRINTED =			new object();
        private static readonly object EVENT_PAGEBODYPRINTING =		new object();
        private static readonly object EVENT_PAGEBODYPRINTED =		new object();
        private static readonly object EVENT_PAGEHEADERPRINTING =	new object();
        private static readonly object EVENT_PAGEHEADERPRINTED =	new object();
        private static readonly object EVENT_PAGEFOOTERPRINTING =	new object();
        private static readonly object EVENT_PAGEFOOTERPRINTED =	new object();

        private bool saveSettings = false;
        private string settingsKey = "";

        private UltraPrintDocumentApplicationSettings settings = null;
        private SaveSettingsFormat saveSettingsFormat;

        /// <summary>
        /// This is true only while base.OnBeginPrint runs; VerifyPageSectionSizeChangeSupported
        /// reads it.
        /// </summary>
        private bool isInOnBeginPrint = false;

        #endregion // Private Vars
     
        
        #region Serialization Archival Helpers, LoadFromXml and SaveAsXml added


        /// <summary>
        /// The simple assembly format writes assembly names without version or public key, so saved
        /// data is not bound to one exact assembly build.
        /// </summary>
        private static IFormatter CreateSoapFormatter()
        {
            SoapFormatter sf = new SoapFormatter();
            sf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

            return sf;
        }
        
        private bool LoadComponentSettingsXml()
        {
            bool settingsLoaded = false;

            string xmlData = this.Settings.XmlData;

            // A null or empty string counts as not loaded, which lets LoadComponentSettings fall
            // back to binary.
            if (xmlData != null && xmlData.Length > 0)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // The writer is flushed but not disposed, because disposing it would also
                    // close ms before LoadFromXml reads it. StreamWriter(Stream) writes UTF-8
                    // without a byte order mark.
                    StreamWriter writer = new StreamWriter(ms);
                    writer.Write(xmlData);
                    writer.Flush();
                    // Writing left the position after the text, so it is reset for reading.
                    ms.Position = 0;

                    // Any failure while loading is reported as false rather than thrown.
                    try
                    {
                        this.LoadFromXml(ms);
                        settingsLoaded = true;
                    }
                    catch
                    {
                        settingsLoaded = false;
                    }
                }
            }
            
            return settingsLoaded;
        }
        
         /// <summary>
        /// Loads a UltraPrintDocument instance's state from a stream created as a result
        /// of calling the UltraPrintDocument.SaveAsXml() method. 
        /// </summary>
        /// <param name="stream">The Stream from which to load the state of the UltraPrintDocument</param>
        /// <remarks>
        /// <p class="body">The format used to serialize object state is controlled by the serialization
        /// surrogate which is provided by the object. Version 2 of the Microsoft .NET framework provides 
        /// a binary formatter and a SOAP (XML) formatter. The .NET framework and the UltraPrintDocument 
        /// component both support the use of multiple formatters. If you would like to use a custom formatter
        /// to serialize/deserialize an UltraPrintDocument, you can use the UltraPrintDocument.LoadHelper
        /// and SaveHelper methods to work with a custom IFormatter instance.</p>
        /// </remarks>
        /// <seealso cref="LoadFromXml(System.IO.Stream)"/>
        /// <seealso cref="SaveAsBinary(string)"/>
        /// <seealso cref="SaveAsXml(string)"/>
        /// <seealso cref="LoadHelper"/>
        /// <seealso cref="SaveHelper"/>
        public void LoadFromXml(Stream stream)
        {
            // Null is rejected before a formatter is created. The exception carries no parameter
            // name.
            if (null == stream)
                throw new ArgumentNullException();

            IFormatter formatter = CreateSoapFormatter();

            this.LoadHelper(stream, formatter);
        }

        /// <summary>
        /// Loads a UltraPrintDocument instance's state from an XML file created as a result
        /// of calling the UltraPrintDocument.SaveAsXml() method.
        /// </summary>
        /// <param name="filename">The file from which to load the state of the UltraPrintDocument</param>
        /// <seealso cref="LoadFromXml(System.IO.Stream)"/>
        /// <seealso cref="LoadFromBinary(string)"/>
        /// <seealso cref="SaveAsXml(string)"/>
        public void LoadFromXml(string filename)
        {
            // FileMode.Open requires the file to exist. The file is closed even when loading
            // throws.
            using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                this.LoadFromXml(stream);
        }

        /// <summary>
        /// Saves an UltraPrintDocument instance's state in XML (SOAP) format to a 
        /// stream.
        /// </summary>
        /// <param name="stream">A Stream to which the state of the instance should be serialized</param> 
        /// <remarks>
        /// <p class="body">The format used to serialize object state is controlled by the serialization
        /// surrogate which is provided by the object. Version 2 of the Microsoft .NET framework provides 
        /// a binary formatter and a SOAP (XML) formatter. The .NET framework and the UltraPrintDocument 
        /// component both support the use of multiple formatters. If you would like to use a custom formatter
        /// to serialize/deserialize an UltraPrintDocument, you can use the UltraPrintDocument.LoadHelper
        /// and SaveHelper methods to work with a custom IFormatter instance.</p>
        /// </remarks>
        /// <seealso cref="LoadFromXml(System.IO.Stream)"/>
        /// <seealso cref="LoadFromBinary(System.IO.Stream)"/>
        /// <seealso cref="SaveAsBinary(System.IO.Stream)"/>
        /// <seealso cref="LoadHelper"/>
        /// <seealso cref="SaveHelper"/>
        public void SaveAsXml(Stream stream)
        {
            if (null == stream)
                throw new ArgumentNullException();

            IFormatter formatter = CreateSoapFormatter();

            this.SaveHelper(stream, formatter);
        }

        /// <summary>
        /// Saves an UltraPrintDocument instance's state in XML (SOAP) format to a file.
        /// </summary>
        /// <param name="filename">Name of the XML file to which the provider should save the persisted state information</param>
        /// <seealso cref="LoadFromXml(System.IO.Stream)"/>
        /// <seealso cref="LoadFromBinary(string)"/>
        /// <seealso cref="SaveAsXml(System.IO.Stream)"/>
        public void SaveAsXml(string filename)
        {
            // FileMode.Create replaces any existing file of that name.
            using (FileStream stream = new FileStream(filename, FileMode.Create, FileAccess.Write))
                this.SaveAsXml(stream);	
        }
		
		/// <summary>
        /// Saves UltraPrintDocument state to the specified MemoryStream
        /// </summary>
        /// <param name="ms">The MemoryStream where component's state will be serialized</param>
        private void SaveComponentSettingsAsXml(MemoryStream ms)
        {
            // Serializing leaves the stream positioned after the data, so it is rewound before the
            // text is read back.
            this.SaveAsXml(ms);
            ms.Position = 0;
            // The reader is not disposed, so ms stays open until the using block in
            // SaveComponentSettings ends.
            StreamReader reader = new StreamReader(ms);
            // Only the XML slot is replaced. Any binary data saved earlier stays in the settings,
            // and LoadComponentSettings may fall back to it.
            this.Settings.XmlData = reader.ReadToEnd();
            this.Settings.Save();
        }

        /// <summary>
        /// Saves UltraPrintDocument state to the specified MemoryStream and keeps it as the binary settings
        /// </summary>
        /// <param name="ms">The MemoryStream where component's state will be serialized</param>
        private void SaveComponentSettingsAsBinary(MemoryStream ms)
        {
            this.SaveAsBinary(ms);
            // ToArray copies everything written, whatever the stream position is, so no rewind is
            // needed. The XML slot is left as it was.
            this.Settings.BinaryData = ms.ToArray();
            this.Settings.Save();
        }
        #endregion //Serialization Archival Helpers, LoadFromXml and SaveAsXml added


        #region Constructors/Destructors


        /// <summary>
        /// Creates a new instance of UltraPrintDocument.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Note that when utilizing the Visual Studio 2005 Rich Client Infragistics control designer UI feature (Inherited Forms) to create a link between an instance of the control and an inherited form, a new instance of this control will be created based on the previously determined values from the control in the base form. That is, the constructor responsible for the instantiation of the control will set its property values according to the base (original) form control's property values.</para>
        /// <para class="body">
        /// If you inherit from this control class and are wanting to provide local overrides to the default values of the properties on this control these initial values can either be indicated within each of the constructors defined within this class library or a new shared constructor can be supplied for handling this requirement. For example, the following setting of the color of the control when utilized within an inherited form could be established in the constructor of an inherited control:
        /// </para>
        /// <para class="body">
        /// <code>
        /// this.BackColor = System.Drawing.Color.Aquamarine;
        /// </code>
        /// </para>
        /// </remarks>
        public UltraPrintDocument()
            : this(null)
        {
        }

        /// <summary>
        /// Creates a new instance of UltraPrintDocument.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// Note that when utilizing the Visual Studio 2005 Rich Client Infragistics control designer UI feature (Inherited Forms) to create a link between an instance of the control and an inherited form, a new instance of this control will be created based on the previously determined values from the control in the base form. That is, the constructor responsible for the instantiation of the control will set its property values according to the base (original) form control's property values.</para>
        /// <para class="body">
        /// If you inherit from this control class and are wanting to provide local overrides to the default values of the properties on this control these initial values can either be indicated within each of the constructors defined within this class library or a new shared constructor can be supplied for handling this requirement. For example, the following setting of the color of the control when utilized within an inherited form could be established in the constructor of an inherited control:
        /// </para>
        /// <para class="body">
        /// <code>
        /// this.BackColor = System.Drawing.Color.Aquamarine;
        /// </code>
        /// </para>
        /// </remarks>
        public UltraPrintDocument(IContainer container)
        {
            try
            {
                // A missing license file is tolerated and leaves license null. Any other exception
                // from Validate propagates out of the constructor.
                license = LicenseManager.Validate(typeof(UltraPrintDocument), this) as UltraLicense;
            }
            catch (System.IO.FileNotFoundException)
            {
            }

            this.container = container;

            // Adding the component to the container means the container disposes it together with
            // its other components.
            if (this.container != null)
            {
                this.container.Add(this);
            }
        }

        #endregion //Constructors/Destructors

        #region Properties

        #region PageNumber

        /// <summary>
        /// Returns the current page number.
        /// </summary>
        /// <remarks>
        /// <para class="body">Page numbering is 0 based, so the first page will have <c>PageNumber = 0</c>.</para>
        /// </remarks>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PageNumber
        {
            get
            {
                return this.pageNumber;
            }
        }

        #endregion // PageNumber

        #region IsPrinting

        /// <summary>
        /// Returns the flag indicating whether or not Print was called but not completed.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsPrinting
        {
            get
            {
                return this.isPrinting;
            }
        }
        #endregion // IsPrinting

        #region Page

        /// <summary>
        /// Page holding properties for the layout of the page.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraPrintDocument_P_Page")]
        public PageSection Page
        {
            get
            {
                if (this.page == null)
                {
                    this.page = new PageSection(this);
                    this.page.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                return this.page;
            }
        }

        /// <summary>
        /// Returns true if the Page property should be serialized.
        /// </summary>
        protected bool ShouldSerializePage()
        {
            if (this.page != null)
            {
                return this.page.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Resets the Page property to its default state.
        /// </summary>
        public void ResetPage()
        {
            if (this.page != null)
            {
                this.page.Reset();
            }
        }

        #endregion // Page

        #region Header

        /// <summary>
        /// Header in the page.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraPrintDocument_P_Header")]
        public HeaderFooterPageSection Header
        {
            get
            {
                if (this.header == null)
                {
                    this.header = new HeaderFooterPageSection(this, true);
                    this.header.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                return this.header;
            }
        }

        /// <summary>
        /// Returns true if the Header property should be serialized.
        /// </summary>
        protected bool ShouldSerializeHeader()
        {
            if (this.header != null)
            {
                return this.header.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Resets the Header property to its default state.
        /// </summary>
        public void ResetHeader()
        {
            if (this.header != null)
            {
                this.header.Reset();
            }
        }

        #endregion // Header

        #region Footer

        /// <summary>
        /// Footer in the page.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraPrintDocument_P_Footer")]
        public HeaderFooterPageSection Footer
        {
            get
            {
                if (this.footer == null)
                {
                    this.footer = new HeaderFooterPageSection(this, false);
                    this.footer.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                return this.footer;
            }
        }

        /// <summary>
        /// Returns true if the Footer property should be serialized.
        /// </summary>
        protected bool ShouldSerializeFooter()
        {
            if (this.footer != null)
            {
                return this.footer.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Resets the Footer property to its default state.
        /// </summary>
        public void ResetFooter()
        {
            if (this.footer != null)
            {
                this.footer.Reset();
            }
        }

        #endregion // Footer

        #region PageBody

        /// <summary>
        /// PageBody in the page.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraPrintDocument_P_PageBody")]
        public PageSection PageBody
        {
            get
            {
                if (this.pageBody == null)
                {
                    this.pageBody = new PageSection(this);
                    this.pageBody.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }
                return this.pageBody;
            }
        }

        /// <summary>
        /// Returns true if the PageBody property should be serialized.
        /// </summary>
        protected bool ShouldSerializePageBody()
        {
            if (this.pageBody != null)
            {
                return this.pageBody.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Resets the PageBody property to its default state.
        /// </summary>
        public void ResetPageBody()
        {
            if (this.pageBody != null)
            {
                this.pageBody.Reset();
            }
        }

        #endregion // PageBody

        #region PrintStartTime

        internal DateTime PrintStartTime
        {
            get
            {
                return this.printStartTime;
            }
        }

        #endregion // PrintStartTime

        #region PrintColorStyle

        /// <summary>
        /// Accesses the color rendering mode used when rendering (e.g. with or without colors).
        /// </summary>
        [DefaultValue(ColorRenderMode.Color)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraPrintDocument_P_PrintColorStyle")]
        public ColorRenderMode PrintColorStyle
        {
            get { return this.printColorKind; }
            set
            {
                // Setting the current value returns before validation, and no notification is
                // raised.
                if (value == this.printColorKind)
                    return;

                // Undefined values, such as (ColorRenderMode)99, are rejected here. This check
                // runs only after the equality check.
                if (false == Enum.IsDefined(typeof(ColorRenderMode), value))
                    throw new InvalidEnumArgumentException("value", (int)value, typeof(ColorRenderMode));

                this.printColorKind = value;

                this.NotifyPropChange(UltraPrintDocumentPropertyIds.PrintColorStyle);
            }
        }

        #endregion // PrintColorStyle        

        #region SubObjectPropChangeHandler

        /// <summary>
        /// Returns the delegate that should be hooked up to sub objects so property change
        /// notifications from them will be delivered.
        /// </summary>
        protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
        {
            get
            {
                // The delegate is created once and reused. Every section and the appearance holder
                // subscribe with this same instance, which Dispose later unsubscribes.
                if (this.subObjectPropChangeHandler == null)
                {
                    this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
                }
                return this.subObjectPropChangeHandler;
            }
        }

        #endregion // SubObjectPropChangeHandler

        #region Appearance

        /// <summary>
        /// Provides access to an <see cref="AppearanceBase"/> instance that supports the ability to manage visual settings for an object. 
        ///</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraPrintDocument_P_Appearance")]
        public AppearanceBase Appearance
        {
            get
            {
                if (this.appearanceHolder == null)
                {
                    // Reading Appearance creates the holder, so code that must not allocate one
                    // should test HasAppearance first.
                    this.CreateAppearanceHolder(ref this.appearanceHolder);
                }

                return this.appearanceHolder.Appearance;
            }

            set
            {
                // SetAppearanceHolder skips the assignment when the same appearance is already
                // set, but the notification below is raised in every case.
                this.SetAppearanceHolder(ref this.appearanceHolder, value);
                this.NotifyPropChange(UltraPrintDocumentPropertyIds.Appearance);
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="AppearanceBase"/> needs to be instantiated. 
        ///</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool HasAppearance
        {
            get
            {
                // Returns false without creating a holder, unlike the Appearance getter.
                return this.appearanceHolder != null ? this.appearanceHolder.HasAppearance : false;
            }
        }

        /// <summary>
        /// Returns true if the Appearance property should be serialized.
        /// </summary>
        protected bool ShouldSerializeAppearance()
        {
            if (this.appearanceHolder != null)
            {
                return this.appearanceHolder.ShouldSerialize();
            }
            return false;
        }

        /// <summary>
        /// Resets the Appearance property to its default state.
        /// </summary>
        public void ResetAppearance()
        {
            // The reset and its notification happen only when an appearance exists; with no holder
            // this call does nothing.
            if (this.HasAppearance)
            {
                this.appearanceHolder.Reset();
                this.NotifyPropChange(UltraPrintDocumentPropertyIds.Appearance);
            }
        }

        #endregion // Appearance

        #region SaveSettingsFormat

        /// <summary>
        /// Determines what serialization format will be used by SaveComponentSettings and 
        /// LoadComponentSettings is SaveSettings is True. Default value is SaveSettingsFormat.Binary.
        /// </summary>
        [LocalizedDescription("LD_UltraPrintDocument_P_SaveSettingsFormat")]
        [LocalizedCategory("LC_Serialization")]
        [DefaultValue(SaveSettingsFormat.Binary)]
        public SaveSettingsFormat SaveSettingsFormat
        {
            get
            {
                return this.saveSettingsFormat;
            }
            set
            {
                Utilities.VerifyEnumIsValid(
                    value,
                    "SaveSettingsFormat");

                this.saveSettingsFormat = value;
            }
        }

        /// <summary>
        /// The settings object is created on first use with the SettingsKey current at that moment,
        /// then cached. Changing SettingsKey afterwards does not affect the cached object.
        /// </summary>
        private UltraPrintDocumentApplicationSettings Settings
        {
            get
            {
                if (this.settings == null)
                    this.settings = new UltraPrintDocumentApplicationSettings(this, this.settingsKey);

                return this.settings;
            }
        }

        #endregion //SaveSettingsFormat

        #endregion // Properties

        #region Methods

        #region Public Methods

        /// <summary>
        /// Returns the total number of pages to be printed, if known. Will return null if the total
        /// number of pages to be print is unknown. Default implementation returns null. The 
        /// information is available only when printing with the new print model. For old print
        /// model can be retrieved from the UltraPrintDocument.PrintController property.
        /// </summary>
        protected internal virtual int? TotalNumberOfPages
        {
            // The base default means the total is unknown. Derived documents that know the count
            // override this.
            get { return null; }
        }
		
        /// <summary>
        /// Returns true if the control supports changes to the Page.PageSize parameter.
        /// </summary>
        /// <remarks>
        /// <p class="body">When using the Infragistics print model the page size can not be modified while printing, so for control which support variable page sizes we need to calculate the page size when rendering each page. For controls which do not, we can calculate the page size once at the start of the print and render each page using the same page size.</p>
        /// </remarks>
        protected internal virtual bool SupportsVariableSectionSize { get { return true; } }

        /// <summary>
        /// Called when a property of a PageSection has changed.
        /// </summary>
        /// <param name="propChangeInfo">Provides information about the change.</param>
        protected virtual void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
        {
            // Maps a change in one of the four sections to that section's property id and passes
            // the original change along as the trigger. Sources are compared by reference with the
            // current fields, and a source matching none of them raises nothing here.
            if (propChangeInfo.Source == this.pageBody)
                this.NotifyPropChange(UltraPrintDocumentPropertyIds.PageBody, propChangeInfo);
            else if (propChangeInfo.Source == this.footer)
                this.NotifyPropChange(UltraPrintDocumentPropertyIds.Footer, propChangeInfo);
            else if (propChangeInfo.Source == this.header)
                this.NotifyPropChange(UltraPrintDocumentPropertyIds.Header, propChangeInfo);
            else if (propChangeInfo.Source == this.page)
                this.NotifyPropChange(UltraPrintDocumentPropertyIds.Page, propChangeInfo);

        }

        /// <summary>
        /// will notify the Designer of a modification. This is useful if you have made modifications to a 
        /// sub-property or any other properties without the use of it's property set accessor.
        /// </summary>
        protected void NotifyDesignEnvironmentOfChange()
        {
            // This only acts at design time. OnComponentChanging followed by OnComponentChanged
            // with a null member tells the designer that the component as a whole changed.
            if (this.DesignMode)
            {
                // Use the IComponentChangeService to let the designer know 
                // that something inside the component has changed.
                try
                {
                    // An exception may be raised if the designer is not fully initialized
                    // (e.g. while a contained component is being deserialized); it is ignored.
                    //
                    IComponentChangeService service = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
                    if (service != null)
                    {
                        //this may throw a CheckoutException if available - so please
                        //set if available in source control
                        service.OnComponentChanging(this, null);
                        service.OnComponentChanged(this, null, null, null);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion // Public Methods        

        #region Protected Methods

        /// <summary>
        /// Method which will notify any listeners of this event that the value of the specified property
        /// has changed.
        /// </summary>
        /// <param name="propId">The ordinal identifying the property that changed</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void NotifyPropChange(Enum propId)
        {
            this.NotifyPropChange(propId, null);
        }

        /// <summary>
        /// Method which will notify any listeners of this event that the value of the specified property
        /// has changed.
        /// </summary>
        /// <param name="propId">The Id of the property which has changed.</param>
        /// <param name="trigger">PropChangeInfo which triggered the current notification. May be null</param>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected void NotifyPropChange(Enum propId, PropChangeInfo trigger)
        {
            // Each notification wraps its trigger, so a change deep inside a section reaches
            // listeners as a chain that leads from this document down to the original source.
            this.OnPropertyChanged(new PropertyChangedEventArgs(new PropChangeInfo(this, propId, trigger)));
        }

        private void OnPrintStarted()
        {
            // The start time is captured once here and stays the same for every page of this
            // print.
            this.printStartTime = DateTime.Now;
            this.pageNumber = 0;
            this.isPrinting = true;
        }

        /// <summary>
        /// Invoked when the print operation has finished.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This method is invoked after the <see cref="PrintDocument.OnEndPrint"/> event has been raised by the .NET framework. You can use this method, of need, to do your own non-trivial cleanup operations.
        /// </para>
        /// <para class="body">
        /// <b>Note:</b> When utilizing the derivation capabilities of this object, the <b>base</b> (i.e., <b>MyBase</b> in Visual Basic) OnXXX method (where XXX matches the current method name - the portion of the current method name after the 'On', for example <b>OnPrintEnded</b>) should be invoked at some point typically at or near the beginning of your code. This is to ensure that the state of the object as well as the user interface is maintained properly.
        /// </para>
        /// </remarks>
        protected virtual void OnPrintEnded()
        {
            // Restores the idle state: not printing, PageNumber -1 and start time MinValue. This
            // is reached from OnEndPrint, and from OnBeginPrint when the print is cancelled.
            this.isPrinting = false;
            this.pageNumber = UltraPrintDocument.NoCurrentPageNumber;
            this.printStartTime = DateTime.MinValue;
        }

        /// <summary>
        ///  Called when any property on this object has changed.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>Note:</b> When utilizing the derivation capabilities of this object, the <b>base</b> (i.e., <b>MyBase</b> in Visual Basic) OnXXX method (where XXX matches the current method name - the portion of the current method name after the 'On', for example <b>OnPropertyChanged</b>) should be invoked at some point typically at or near the beginning of your code. This is to ensure that the state of the object as well as the user interface is maintained properly.
        /// </para>
        /// </remarks>
        /// <seealso cref="PropertyChanged"/>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The designer is told of the change before any PropertyChanged handler runs.
            this.NotifyDesignEnvironmentOfChange();

            PropertyChangedEventHandler eventHandler = (PropertyChangedEventHandler)Events[EVENT_PROPERTYCHANGED];
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// Called immediately before printing.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>Note:</b> When utilizing the derivation capabilities of this object, the <b>base</b> (i.e., <b>MyBase</b> in Visual Basic) OnXXX method (where XXX matches the current method name - the portion of the current method name after the 'On', for example <b>OnPagePrinting</b>) should be invoked at some point typically at or near the beginning of your code. This is to ensure that the state of the object as well as the user interface is maintained properly.
        /// </para>
        /// </remarks>
        /// <seealso cref="PagePrinting"/>
        protected virtual void OnPagePrinting(PagePrintingEventArgs e)
        {
            PagePrintingEventHandler eventHandler = (PagePrintingEventHandler)Events[EVENT_PAGEPRINTING];
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// Called immediately after the message is printed.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>Note:</b> When utilizing the derivation capabilities of this object, the <b>base</b> (i.e., <b>MyBase</b> in Visual Basic) OnXXX method (where XXX matches the current method name - the portion of the current method name after the 'On', for example <b>OnPagePrinted</b>) should be invoked at some point typically at or near the beginning of your code. This is to ensure that the state of the object as well as the user interface is maintained properly.
        /// </para>
        /// </remarks>
        /// <seealso cref="PagePrinted"/>
        protected virtual void OnPagePrinted(PagePrintedEventArgs e)
        {
            PagePrintedEventHandler eventHandler = (PagePrintedEventHandler)Events[EVENT_PAGEPRINTED];
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// Called before the body is printed.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>Note:</b> When utilizing the derivation capabilities of this object, the <b>base</b> (i.e., <b>MyBase</b> in Visual Basic) OnXXX method (where XXX matches the current method name - the portion of the current method name after the 'On', for example <b>OnPageBodyPrinting</b>) should be invoked at some point typically at or near the beginning of your code. This is to ensure that the state of the object as well as the user interface is maintained properly.
        /// </para>
        /// </remarks>
        /// <seealso cref="PageBodyPrinting"/>
        protected virtual void OnPageBodyPrinting(PageBodyPrintingEventArgs e)
        {
            PageBodyPrintingEventHandler eventHandler = (PageBodyPrintingEventHandler)Events[EVENT_PAGEBODYPRINTING];
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// Called after the body section has been printed.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>Note:</b> When utilizing the derivation capabilities of this object, the <b>base</b> (i.e., <b>MyBase</b> in Visual Basic) OnXXX method (where XXX matches the current method name - the portion of the current method name after the 'On', for example <b>OnPageBodyPrinted</b>) should be invoked at some point typically at or near the beginning of your code. This is to ensure that the state of the object as well as the user interface is maintained properly.
        /// </para>
        /// </remarks>
        /// <seealso cref="PageBodyPrinted"/>
        protected virtual void OnPageBodyPrinted(PageBodyPrintedEventArgs e)
        {
            PageBodyPrintedEventHandler eventHandler = (PageBodyPrintedEventHandler)Events[EVENT_PAGEBODYPRINTED];
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// Called before the header is printed.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>Note:</b> When utilizing the derivation capabilities of this object, the <b>base</b> (i.e., <b>MyBase</b> in Visual Basic) OnXXX method (where XXX matches the current method name - the portion of the current method name after the 'On', for example <b>OnPageHeaderPrinting</b>) should be invoked at some point typically at or near the beginning of your code. This is to ensure that the state of the object as well as the user interface is maintained properly.
        /// </para>
        /// </remarks>
        /// <seealso cref="PageHeaderPrinting"/>
        protected virtual void OnPageHeaderPrinting(HeaderFooterPrintingEventArgs e)
        {
            HeaderFooterPrintingEventHandler eventHandler = (HeaderFooterPrintingEventHandler)Events[EVENT_PAGEHEADERPRINTING];
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// Called after the header section of the page has been printed.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>Note:</b> When utilizing the derivation capabilities of this object, the <b>base</b> (i.e., <b>MyBase</b> in Visual Basic) OnXXX method (where XXX matches the current method name - the portion of the current method name after the 'On', for example <b>OnPageHeaderPrinted</b>) should be invoked at some point typically at or near the beginning of your code. This is to ensure that the state of the object as well as the user interface is maintained properly.
        /// </para>
        /// </remarks>
        /// <seealso cref="PageHeaderPrinted"/>
        protected virtual void OnPageHeaderPrinted(HeaderFooterPrintedEventArgs e)
        {
            HeaderFooterPrintedEventHandler eventHandler = (HeaderFooterPrintedEventHandler)Events[EVENT_PAGEHEADERPRINTED];
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// Called before the footer is printed.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>Note:</b> When utilizing the derivation capabilities of this object, the <b>base</b> (i.e., <b>MyBase</b> in Visual Basic) OnXXX method (where XXX matches the current method name - the portion of the current method name after the 'On', for example <b>OnPageFooterPrinting</b>) should be invoked at some point typically at or near the beginning of your code. This is to ensure that the state of the object as well as the user interface is maintained properly.
        /// </para>
        /// </remarks>
        /// <seealso cref="PageFooterPrinting"/>
        protected virtual void OnPageFooterPrinting(HeaderFooterPrintingEventArgs e)
        {
            HeaderFooterPrintingEventHandler eventHandler = (HeaderFooterPrintingEventHandler)Events[EVENT_PAGEFOOTERPRINTING];
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// Called after the footer section of the page has been printed.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// <b>Note:</b> When utilizing the derivation capabilities of this object, the <b>base</b> (i.e., <b>MyBase</b> in Visual Basic) OnXXX method (where XXX matches the current method name - the portion of the current method name after the 'On', for example <b>OnPageFooterPrinted</b>) should be invoked at some point typically at or near the beginning of your code. This is to ensure that the state of the object as well as the user interface is maintained properly.
        /// </para>
        /// </remarks>
        /// <seealso cref="PageFooterPrinted"/>
        protected virtual void OnPageFooterPrinted(HeaderFooterPrintedEventArgs e)
        {
            HeaderFooterPrintedEventHandler eventHandler = (HeaderFooterPrintedEventHandler)Events[EVENT_PAGEFOOTERPRINTED];
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// Invoked when the body section of the page is printed.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This method is invoked after the <see cref="PrintDocument.OnPrintPage"/> event has been raised by the .NET framework.
        /// </para>
        /// <para class="body">
        /// <b>Note:</b> Since this library leverages the System.Drawing.Printing.PrintDocument class there is no corresponding event before this method has been invoked. However, you can always override this method to provide your own printing logic as well or to replace the logic provided by this component's implementation of this method.
        /// </para>
        /// <para class="body">
        /// <b>Note:</b> When utilizing the derivation capabilities of this object, the <b>base</b> (i.e., <b>MyBase</b> in Visual Basic) OnXXX method (where XXX matches the current method name - the portion of the current method name after the 'On', for example <b>OnPrintPageBody</b>) should be invoked at some point typically at or near the beginning of your code. This is to ensure that the state of the object as well as the user interface is maintained properly.
        /// </para>
        /// </remarks>
        protected virtual void OnPrintPageBody(PrintPageEventArgs e)
        {
            // We need to call the first base implementation. The reason for this is that we
            // do not want a call to the virtual member to call itself. This just prevents that.
            this.RaisePrintPage(e);
        }

        /// <summary>
        /// OnPrintPage is overridden in this class, so this helper is how OnPrintPageBody reaches
        /// PrintDocument.OnPrintPage, which raises the PrintPage event. Calling this.OnPrintPage
        /// instead would re-enter the override above and recurse.
        /// </summary>
        private void RaisePrintPage(PrintPageEventArgs e)
        {
            // Call the base class implementation.
            base.OnPrintPage(e);	// PrintDocument		
        }

        /// <summary>
        /// Creates and subscribes a holder only when the referenced field is still null. An
        /// existing holder is left untouched.
        /// </summary>
        private void CreateAppearanceHolder(ref AppearanceHolder appearanceHolder)
        {
            if (appearanceHolder == null)
            {
                appearanceHolder = new AppearanceHolder();
                appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
            }
        }

        private void SetAppearanceHolder(ref AppearanceHolder appearanceHolder, AppearanceBase value)
        {
            // Assigns only when there is no holder, the holder has no appearance yet, or the value
            // is a different instance. Assigning the current instance again does nothing.
            if (appearanceHolder == null || appearanceHolder.HasAppearance == false || value != appearanceHolder.Appearance)
            {
                if (appearanceHolder == null)
                    this.CreateAppearanceHolder(ref appearanceHolder);

                appearanceHolder.Appearance = value;
            }
        }

        #endregion // Protected Methods

        #region Load/Save Methods

        /// <summary>
        /// Loads a UltraPrintDocument instance's state from a stream created as a result
        /// of calling the UltraPrintDocument.SaveAsBinary() method. 
        /// </summary>
        /// <param name="stream">The Stream from which to load the state of the UltraPrintDocument</param>
        /// <remarks>
        /// <p class="body">The format used to serialize object state is controlled by the serialization
        /// surrogate which is provided by the object. Version 2 of the Microsoft .NET framework provides 
        /// a binary formatter and a SOAP (XML) formatter. The .NET framework and the UltraPrintDocument 
        /// component both support the use of multiple formatters. If you would like to use a custom formatter
        /// to serialize/deserialize an UltraPrintDocument, you can use the UltraPrintDocument.LoadHelper
        /// and SaveHelper methods to work with a custom IFormatter instance.</p>
        /// </remarks>
        /// <seealso cref="LoadFromXml(System.IO.Stream)"/>
        /// <seealso cref="SaveAsBinary(string)"/>
        /// <seealso cref="SaveAsXml(string)"/>
        /// <seealso cref="LoadHelper"/>
        /// <seealso cref="SaveHelper"/>
        public void LoadFromBinary(Stream stream)
        {
            this.LoadFromBinaryHelper(stream);
        }

        /// <summary>
        /// Loads a UltraPrintDocument instance's state from a file created as a result
        /// of calling the UltraPrintDocument.SaveAsBinary() method.
        /// </summary>
        /// <param name="filename">The file from which to load the state of the UltraPrintDocument</param>
        /// <seealso cref="LoadFromBinary(System.IO.Stream)"/>
        /// <seealso cref="LoadFromXml(string)"/>
        /// <seealso cref="SaveAsBinary(string)"/>
        public void LoadFromBinary(string filename)
        {
            // FileMode.Open requires the file to exist. The file is closed even when loading
            // throws.
            using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                this.LoadFromBinaryHelper(stream);
        }

        /// <summary>
        /// Saves an UltraPrintDocument instance's state in binary format to a 
        /// stream.
        /// </summary>
        /// <param name="stream">A Stream to which the state of the instance should be serialized</param>
        /// <remarks>
        /// <p class="body">The format used to serialize object state is controlled by the serialization
        /// surrogate which is provided by the object. Version 2 of the Microsoft .NET framework provides 
        /// a binary formatter and a SOAP (XML) formatter. The .NET framework and the UltraPrintDocument 
        /// component both support the use of multiple formatters. If you would like to use a custom formatter
        /// to serialize/deserialize an UltraPrintDocument, you can use the UltraPrintDocument.LoadHelper
        /// and SaveHelper methods to work with a custom IFormatter instance.</p>
        /// </remarks>
        /// <seealso cref="LoadFromBinary(System.IO.Stream)"/>
        /// <seealso cref="LoadFromXml(System.IO.Stream)"/>
        /// <seealso cref="SaveAsXml(System.IO.Stream)"/>
        /// <seealso cref="LoadHelper"/>
        /// <seealso cref="SaveHelper"/>
        public void SaveAsBinary(Stream stream)
        {
            this.SaveAsBinaryHelper(stream);
        }

        /// <summary>
        /// Saves a UltraPrintDocument instance's state in binary format to a file.
        /// </summary>
        /// <param name="filename">Name of the binary file to which the provider should save the persisted state information</param>
        /// <seealso cref="LoadFromBinary(string)"/>
        /// <seealso cref="LoadFromXml(string)"/>
        /// <seealso cref="SaveAsBinary(System.IO.Stream)"/>
        public void SaveAsBinary(string filename)
        {
            // FileMode.Create replaces any existing file of that name.
            using (FileStream stream = new FileStream(filename, FileMode.Create, FileAccess.Write))
                this.SaveAsBinaryHelper(stream);
        }

        private void SaveAsBinaryHelper(Stream stream)
        {
            if (null == stream)
                throw new ArgumentNullException();

            IFormatter formatter = UltraPrintDocument.CreateBinaryFormatter();

            this.SaveHelper(stream, formatter);
        }

        /// <summary>
        /// This is the shared save path for both formats. State is collected into an ObjectStreamer
        /// dictionary through the virtual GetObjectData, and that streamer is what the formatter
        /// writes, so LoadHelper expects the same type back.
        /// </summary>
        private void SaveHelper(Stream stream, IFormatter formatter)
        {
            ObjectStreamer streamer = new ObjectStreamer("Infragistics.Win", 25);

            this.GetObjectData(streamer);

            formatter.Serialize(stream, streamer);
        }

        private static IFormatter CreateBinaryFormatter()
        {
            BinaryFormatter bf = new BinaryFormatter();
            // Uses the same simple assembly format as the SOAP formatter.
            bf.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

            return bf;
        }

        private void LoadFromBinaryHelper(Stream stream)
        {
            if (null == stream)
                throw new ArgumentNullException();

            IFormatter formatter = UltraPrintDocument.CreateBinaryFormatter();

            this.LoadHelper(stream, formatter);
        }

        /// <summary>
        /// This is shared by the binary, XML and settings loaders. Exceptions from Deserialize or
        /// from DeserializeProperty propagate to the caller; only the settings loaders catch them.
        /// </summary>
        private void LoadHelper(Stream stream, IFormatter formatter)
        {
            // Set the binder property so that the deserialization code can look
            // at this assembly instead of a strong named one we were compiled with
            formatter.Binder = new Infragistics.Win.Serialization.Binder();

            // Now deserialize the stream. 
            ObjectStreamer streamer = formatter.Deserialize(stream) as ObjectStreamer;

            // Initialize this instance
            this.InitializeFrom(streamer);
        }

        /// <summary>
        /// Reset(true) runs first because GetObjectData writes only values that differ from their
        /// defaults. Anything missing from the stream must return to its default rather than keep
        /// its current value. If the deserialized object was not an ObjectStreamer, streamer is
        /// null and reading its Dictionary throws.
        /// </summary>
        private void InitializeFrom(ObjectStreamer streamer)
        {
            // reset itself before deserializing
            this.Reset(true);

            // Now iterate all the saved members and initialize the control state
            IDictionaryEnumerator enumerator = streamer.Dictionary.GetEnumerator();
            while (enumerator.MoveNext())
            {
                DictionaryEntry de = (DictionaryEntry)enumerator.Current;

                // Only SerializationEntry values are applied; any other value in the dictionary is
                // skipped.
                if (de.Value is System.Runtime.Serialization.SerializationEntry)
                    this.DeserializeProperty((System.Runtime.Serialization.SerializationEntry)de.Value);
            }
        }

        /// <summary>
        /// Adds objects to the ObjectStreamer.Dictionary for serialization
        /// </summary>
        /// <param name="streamer">Streamer that is to deserialize the instance.</param>
        protected virtual void GetObjectData(ObjectStreamer streamer)
        {
            // Only values that differ from their defaults are written. Each key must match a case
            // in DeserializeProperty, because a key with no matching case is ignored on load.
            IDictionary values = streamer.Dictionary;

            if (this.PrintColorStyle != ColorRenderMode.Color)
                values.Add("PrintColorStyle", this.PrintColorStyle);

            // The holder is stored rather than the AppearanceBase it exposes, which is why
            // DeserializeProperty reads an AppearanceHolder back.
            if (this.ShouldSerializeAppearance())
                values.Add("Appearance", this.appearanceHolder);

            if (this.ShouldSerializeFooter())
                values.Add("Footer", this.Footer);

            if (this.ShouldSerializeHeader())
                values.Add("Header", this.Header);

            if (this.ShouldSerializePage())
                values.Add("Page", this.Page);

            if (this.ShouldSerializePageBody())
                values.Add("PageBody", this.PageBody);
        }

        /// <summary>
        /// Deserializes the specified entry.
        /// </summary>
        /// <param name="entry">The SerializationEntry being deserialized</param>
        protected virtual void DeserializeProperty(System.Runtime.Serialization.SerializationEntry entry)
        {
            // Names not listed here fall through and are ignored.
            switch (entry.Name)
            {
                case "PrintColorStyle":
                    // The value is written straight to the field. This bypasses the setter's enum
                    // check and its PropertyChanged notification.
                    this.printColorKind = (ColorRenderMode)Utils.DeserializeProperty(entry, typeof(ColorRenderMode), this.printColorKind);
                    break;
                case "Appearance":
                    // If a holder already exists, the loaded one is copied into it so the existing
                    // subscription is kept. Otherwise the loaded holder is adopted and subscribed
                    // here, since it did not go through CreateAppearanceHolder.
                    AppearanceHolder newAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty(entry, typeof(AppearanceHolder), appearanceHolder);
                    if (appearanceHolder != null)
                        this.appearanceHolder.InitializeFrom(newAppearanceHolder);
                    else
                    {
                        this.appearanceHolder = newAppearanceHolder;
                        if (this.appearanceHolder != null)
                            this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }
                    break;
                case "Page":
                    // The loaded section is copied into the document's own instance, which the
                    // property creates on demand, instead of replacing it. This keeps the
                    // SubObjectPropChanged subscription of the live section intact. The same holds
                    // for PageBody, Header and Footer below.
                    PageSection page = (PageSection)Utils.DeserializeProperty(entry, typeof(PageSection), null);
                    this.Page.InitializeFrom(page);
                    break;
                case "PageBody":
                    PageSection pageBody = (PageSection)Utils.DeserializeProperty(entry, typeof(PageSection), null);
                    this.PageBody.InitializeFrom(pageBody);
                    break;
                case "Header":
                    HeaderFooterPageSection header = (HeaderFooterPageSection)Utils.DeserializeProperty(entry, typeof(HeaderFooterPageSection), null);
                    this.Header.InitializeFrom(header);
                    break;
                case "Footer":
                    HeaderFooterPageSection footer = (HeaderFooterPageSection)Utils.DeserializeProperty(entry, typeof(HeaderFooterPageSection), null);
                    this.Footer.InitializeFrom(footer);
                    break;
            }
        }
        #endregion // Load/Save Methods

        #region Reset Method
        /// <summary>
        /// Resets serializable properties to their default value. This method calls
        /// <see cref="Reset(bool)"/> with the deserializing option set to false.
        /// </summary>
        /// <seealso cref="Reset(bool)"/>
        public void Reset()
        {
            this.Reset(false);
        }

        /// <summary>
        /// Resets serializable properties to their default value, and optionally does it in the context of
        /// being deserialized.
        /// </summary>
        /// <param name="deserializing">Boolean flag indicating that a Reset is being invoked in the context of deserializing the control. This param can affect whether or not certain operations - such as the unoverriding of previously overridden values is permitted to take place.</param>
        public virtual void Reset(bool deserializing)
        {
            // The color mode is set directly, without a PropertyChanged notification. The Reset
            // calls below never create a section or an appearance that does not exist yet.
            this.printColorKind = ColorRenderMode.Color;

            this.ResetAppearance();
            this.ResetFooter();
            this.ResetHeader();
            this.ResetPage();
            this.ResetPageBody();
        }
        #endregion // Reset Method

        #region PrintSection VerifySectionSize Methods

        /// <summary>
        /// Throws only when all three conditions hold: a print is running, the document does not
        /// support variable section sizes, and the call is not made from within OnBeginPrint.
        /// Outside a print, every change is allowed.
        /// </summary>
        internal void VerifyPageSectionSizeChangeSupported()
        {
            // when we are printing with the print controller, the pagesize may 
            // not be reset during the printpage events. this verifies that the 
            // operation is support (i.e. the control printing supports variable print sizes)
            //
            // NOTE: the original (old) ultraprintdocument actually caused an invalidoperation
            // error when attempting to change these values. Since this library also caused an
            // exception, instead of silently eating the change, we'll keep that behavior
            //
            if ( this.IsPrinting == true &&
                 this.SupportsVariableSectionSize == false &&
                 this.isInOnBeginPrint == false)
                throw new InvalidOperationException(Shared.SR.GetString("LE_PageSectionSizeChangeNotAllowed"));

        }
		
        #endregion //PrintSection VerifySectionSize Methods

        #region CalculatePageBodyArea

        /// <summary>
        /// Returns the size of the body section based on the size of the page as a whole and the settings of the <see cref="Page"/> and child sections.
        /// </summary>
        /// <param name="availableSize">The size available for printing.</param>
        /// <returns>Returns the available space for the body section of a page based on the available size for printing the page and the settings of the page specifically (such as the margins, border, and padding) as well as the header and footer available size.</returns>
        /// <seealso cref="HeaderFooterPageSection.CalculateSectionRect"/>
        protected Size CalculatePageBodyArea(Size availableSize)
        {
            // This repeats the layout OnPrintPage uses, so the returned size matches the body area
            // while printing. It takes the page's padding area, removes the header's height from
            // the top and the footer's height from the bottom, then applies the body's own
            // padding. For example, a 750x1000 padding area with a header 60 high and a footer 40
            // high leaves 750x900 before PageBody's padding.
            Rectangle pageBounds = new Rectangle(System.Drawing.Point.Empty, availableSize);
            Rectangle marginBounds = this.Page.GetSectionArea(pageBounds, PageSectionArea.WithinPadding);

            // The measurement graphics comes from the current printer settings, so header and
            // footer heights are measured against the printer rather than the screen. It is
            // disposed when the block ends.
            using (Graphics measureGraphics = this.PrinterSettings.CreateMeasurementGraphics())
            {
                Rectangle headerPrintRect = this.Header.CalculateSectionRect(marginBounds, measureGraphics);

                // now subtract this amount from our extended margin bounds and then calculate
                // the area for the footer
                marginBounds.Height -= headerPrintRect.Height;
                marginBounds.Y += headerPrintRect.Height;

                Rectangle footerPrintRect = this.Footer.CalculateSectionRect(marginBounds, measureGraphics);

                // now subtract this amount from our extended margin bounds and then calculate
                // the area for the body
                marginBounds.Height -= footerPrintRect.Height;
                Rectangle bodyBounds = this.PageBody.GetSectionArea(marginBounds, PageSectionArea.WithinPadding);
                return bodyBounds.Size;
            }
        }

        #endregion //CalculatePageBodyArea

        #region CalculateAvailablePageSize
        /// <summary>
        /// Returns the size available for the body of the page.
        /// </summary>
        /// <remarks>
        /// <para class="body">This method is similar to <see cref="UltraPrintDocument.CalculatePageBodyArea"/> in that the two values returned should be the same. Use this method to calculate the area that will be available to a control while printing.</para>
        /// </remarks>
        /// <seealso cref="UltraPrintDocument.CalculatePageBodyArea"/>
        public Size CalculateAvailablePageSize(Size pageSize)
        {
            // Returns the same result as CalculatePageBodyArea for the given page size.
            return this.CalculatePageBodyArea(pageSize);
        }
        #endregion //CalculateAvailablePageSize

        #region GetFormattedHeaderFooterString
        /// <summary>
        /// Virtual method that can be overridden to provide a custom implementation of the formatting of header and footer strings.
        /// </summary>
        /// <remarks>
        /// <para class="body">Derived implementations should call the base implementation first and use the result as the value to return.</para>
        /// </remarks>
        /// <param name="headerFooterPageSection">The <see cref="HeaderFooterPageSection"/> object instance representing the header or footer of the page being printed</param>
        /// <param name="text">The original string to format</param>
        protected internal virtual string GetFormattedHeaderFooterString(HeaderFooterPageSection headerFooterPageSection, string text)
        {
            // prefer to use the header/footer object since it can get the username token
            // for us.
            return headerFooterPageSection.GetFormattedString(text);
        }
        #endregion // GetFormattedHeaderFooterString		
        #endregion // Methods 

        #region Events 

        #region Event PropertyChanged

        /// <summary>
        ///  Event which notifies the user when something has changed
        /// </summary>
        [LocalizedDescription("LD_UltraPrintDocument_E_PropertyChanged")]
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { Events.AddHandler(EVENT_PROPERTYCHANGED, value); }
            remove { Events.RemoveHandler(EVENT_PROPERTYCHANGED, value); }
        }
        #endregion // PropertyChanged

        #region Event PagePrinting

        /// <summary>
        /// Provides an opportunity for an application to handle custom printing for a page.
        /// </summary>
        [LocalizedDescription("LD_UltraPrintDocument_E_PagePrinting")]
        public event PagePrintingEventHandler PagePrinting
        {
            add { Events.AddHandler(EVENT_PAGEPRINTING, value); }
            remove { Events.RemoveHandler(EVENT_PAGEPRINTING, value); }
        }
        #endregion // PagePrinting

        #region Event PagePrinted

        /// <summary>
        /// Provides an opportunity for an application to provide post processing after a page has been printed.
        /// </summary>
        [LocalizedDescription("LD_UltraPrintDocument_E_PagePrinted")]
        public event PagePrintedEventHandler PagePrinted
        {
            add { Events.AddHandler(EVENT_PAGEPRINTED, value); }
            remove { Events.RemoveHandler(EVENT_PAGEPRINTED, value); }
        }
        #endregion // PagePrinted

        #region Event PageBodyPrinting

        /// <summary>
        /// Provides an opportunity for an application to handle custom printing for the body region of a page.
        /// </summary>
        [LocalizedDescription("LD_UltraPrintDocument_E_PageBodyPrinting")]
        public event PageBodyPrintingEventHandler PageBodyPrinting
        {
            add { Events.AddHandler(EVENT_PAGEBODYPRINTING, value); }
            remove { Events.RemoveHandler(EVENT_PAGEBODYPRINTING, value); }
        }
        #endregion // PageBodyPrinting

        #region Event PageBodyPrinted

        /// <summary>
        /// Provides an opportunity for an application to do post processing after printing the body section of a page.
        /// </summary>
        [LocalizedDescription("LD_UltraPrintDocument_E_PageBodyPrinted")]
        public event PageBodyPrintedEventHandler PageBodyPrinted
        {
            add { Events.AddHandler(EVENT_PAGEBODYPRINTED, value); }
            remove { Events.RemoveHandler(EVENT_PAGEBODYPRINTED, value); }
        }
        #endregion // PageBodyPrinted

        #region Event PageHeaderPrinting

        /// <summary>
        /// Provides an opportunity for an application to handle custom printing for the header area of a page.
        /// </summary>
        [LocalizedDescription("LD_UltraPrintDocument_E_PageHeaderPrinting")]
        public event HeaderFooterPrintingEventHandler PageHeaderPrinting
        {
            add { Events.AddHandler(EVENT_PAGEHEADERPRINTING, value); }
            remove { Events.RemoveHandler(EVENT_PAGEHEADERPRINTING, value); }
        }
        #endregion // PageHeaderPrinting

        #region Event PageHeaderPrinted

        /// <summary>
        /// Provides an opportunity for an application to do post processing after printing the header section of a page.
        /// </summary>
        [LocalizedDescription("LD_UltraPrintDocument_E_PageHeaderPrinted")]
        public event HeaderFooterPrintedEventHandler PageHeaderPrinted
        {
            add { Events.AddHandler(EVENT_PAGEHEADERPRINTED, value); }
            remove { Events.RemoveHandler(EVENT_PAGEHEADERPRINTED, value); }
        }
        #endregion // PageHeaderPrinted

        #region Event PageFooterPrinting

        /// <summary>
        /// Provides an opportunity for an application to handle custom printing for the footer area of a page.
        /// </summary>
        [LocalizedDescription("LD_UltraPrintDocument_E_PageFooterPrinting")]
        public event HeaderFooterPrintingEventHandler PageFooterPrinting
        {
            add { Events.AddHandler(EVENT_PAGEFOOTERPRINTING, value); }
            remove { Events.RemoveHandler(EVENT_PAGEFOOTERPRINTING, value); }
        }
        #endregion // PageFooterPrinting

        #region Event PageFooterPrinted

        /// <summary>
        /// Provides an opportunity for an application to do post processing after printing the footer section of a page.
        /// </summary>
        [LocalizedDescription("LD_UltraPrintDocument_E_PageFooterPrinted")]
        public event HeaderFooterPrintedEventHandler PageFooterPrinted
        {
            add { Events.AddHandler(EVENT_PAGEFOOTERPRINTED, value); }
            remove { Events.RemoveHandler(EVENT_PAGEFOOTERPRINTED, value); }
        }
        #endregion // PageFooterPrinted

        #endregion // Events 

        #region Base Class Overrides

        /// <summary>
        /// Disposes the object.
        /// </summary>
        /// <param name="disposing">Specify True to release any managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Settings are saved before the sections are disposed and nulled. Saving
                // serializes Page, Header, Footer and PageBody, and GetObjectData skips any
                // section whose field is already null.
                if (this.saveSettings == true)
                {
                    this.SaveComponentSettings();
                }
               	if (this.license != null)
				{
					this.license.Dispose();
					this.license = null;
				}

                if (this.page != null)
                {
                    // The handler is detached before disposal so the section no longer calls back
                    // into this document. The same order is kept for the other sections.
                    this.page.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.page.Dispose();
                    this.page = null;
                }

                if (this.pageBody != null)
                {
                    this.pageBody.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.pageBody.Dispose();
                    this.pageBody = null;
                }

                if (this.header != null)
                {
                    this.header.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.header.Dispose();
                    this.header = null;
                }

                if (this.footer != null)
                {
                    this.footer.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
                    this.footer.Dispose();
                    this.footer = null;
                }
            }
            base.Dispose(disposing);

        }

        /// <summary>
        /// Invoked when the print operation has started.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This method is invoked after the <see cref="PrintDocument.OnBeginPrint"/> event has been raised by the .NET framework. You can use this method, of need, to do your own non-trivial initialization for printing. 
        /// </para>
        /// <para class="body">
        /// <b>Note:</b> When utilizing the derivation capabilities of this object, the <b>base</b> (i.e., <b>MyBase</b> in Visual Basic) OnXXX method (where XXX matches the current method name - the portion of the current method name after the 'On', for example <b>OnPrintStarted</b>) should be invoked at some point typically at or near the beginning of your code. This is to ensure that the state of the object as well as the user interface is maintained properly.
        /// </para>
        /// </remarks>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            // OnPrintStarted runs before the BeginPrint event is raised. That way BeginPrint
            // handlers already see IsPrinting true, PageNumber 0 and a fixed start time.
            this.OnPrintStarted();

            // The previous flag value is saved and restored in finally rather than simply set to
            // false afterwards. A nested call therefore does not clear it early, and an exception
            // from a BeginPrint handler cannot leave it stuck at true.
            bool wasInOnBeginPrint = this.isInOnBeginPrint;

            // While this is true, VerifyPageSectionSizeChangeSupported allows section size changes
            // even for documents that do not support variable section sizes.
            this.isInOnBeginPrint = true;

            try
            {
                base.OnBeginPrint(e);
            }
            finally
            {
                this.isInOnBeginPrint = wasInOnBeginPrint;
            }

            if (e.Cancel == true)
            {
                // If printing is cancelled, this component would otherwise think it is still
                // printing, which leads to exceptions derived classes are not prepared for.
                this.OnPrintEnded();
            }
        }

        /// <summary>
        /// Invoked when the print operation has finished.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This method is invoked after the <see cref="PrintDocument.OnEndPrint"/> event has been raised by the .NET framework. You can use this method, of need, to do your own non-trivial cleanup operations.
        /// </para>
        /// <para class="body">
        /// <b>Note:</b> When utilizing the derivation capabilities of this object, the <b>base</b> (i.e., <b>MyBase</b> in Visual Basic) OnXXX method (where XXX matches the current method name - the portion of the current method name after the 'On', for example <b>OnPrintEnded</b>) should be invoked at some point typically at or near the beginning of your code. This is to ensure that the state of the object as well as the user interface is maintained properly.
        /// </para>
        /// </remarks>
        protected override void OnEndPrint(PrintEventArgs e)
        {
            // The EndPrint event is raised first, so its handlers still see IsPrinting true and
            // the last page number. The printing state is cleared only after they return.
            base.OnEndPrint(e);
            this.OnPrintEnded();
        }

        /// <summary>
        /// Invoked when the page is ready to be printed.
        /// </summary>
        /// <remarks>
        /// <para class="body">
        /// This method is invoked after the <see cref="PrintDocument.OnPrintPage"/> event has been raised by the .NET framework. You can use this method, of need, to do your own non-trivial print operation of a page.
        /// </para>
        /// <para class="body">
        /// <b>Note:</b> When utilizing the derivation capabilities of this object, the <b>base</b> (i.e., <b>MyBase</b> in Visual Basic) OnXXX method (where XXX matches the current method name - the portion of the current method name after the 'On', for example <b>OnPrintPage</b>) should be invoked at some point typically at or near the beginning of your code. This is to ensure that the state of the object as well as the user interface is maintained properly.
        /// </para>
        /// </remarks>
        /// <seealso cref="OnPrintPageBody"/>
        /// <seealso cref="PrintDocument.OnPrintPage"/>
        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            // PageNumber is advanced before any page event is raised. OnPrintStarted leaves it at
            // 0, so handlers on the first page see 1 and handlers on the second page see 2. This
            // continues until OnPrintEnded sets it back to -1.
            this.pageNumber++;

            PagePrintingEventArgs printingArgs = new PagePrintingEventArgs(
				this,
				e.Graphics,
				e.PageSettings,
				e.MarginBounds,
				this.Page);
            // PagePrinting handlers can take over drawing of the whole page through Handled or
            // stop it through Cancel.
            this.OnPagePrinting(printingArgs);

            // A cancel from PagePrinting ends this page at once. No header, footer or body is
            // printed, none of their events are raised and PagePrinted is skipped, so e.Cancel is
            // the only outcome the caller sees.
            if (printingArgs.Cancel == true)
            {
                e.Cancel = true;
                return;
            }
            // When no handler took over the page, the Page section is drawn over the full margin
            // bounds first. The header, footer and body are then painted on top of it.
            if (printingArgs.Handled == false)
            {
                // print the whole thing using whatever margins were specified
                this.Page.PrintSection(e.Graphics, e.MarginBounds, e.MarginBounds);
            }

            // check for borders
            Rectangle pageMarginBounds = this.Page.GetSectionArea(e.MarginBounds, PageSectionArea.WithinBorders);
            // and padding
            Rectangle pagePadding = this.Page.GetSectionArea(e.MarginBounds, PageSectionArea.WithinPadding);

            #region Header Code

            HeaderFooterPrintingEventArgs printHeaderArgs = new HeaderFooterPrintingEventArgs(
				this, e.Graphics, e.PageSettings, pagePadding, this.Header);
            this.OnPageHeaderPrinting(printHeaderArgs);

            // The header rectangle is read back from the args after the PageHeaderPrinting
            // handlers ran. The rest of the layout uses the rectangle as the args hold it at that
            // point.
            Rectangle headerPrintRect = printHeaderArgs.RectOverall;
            if (printHeaderArgs.Handled == false)
            {
                this.Header.PrintSection(e.Graphics, headerPrintRect, pageMarginBounds);
            }

            // now subtract this amount from our extended margin bounds and then calculate
            // the area for the footer
            pagePadding.Height -= headerPrintRect.Height;
            // Together with the height reduction above, this moves the remaining area below the
            // header. For example, Y=100 and Height=900 with a header 50 high give Y=150 and
            // Height=850 for the footer and body.
            pagePadding.Y += headerPrintRect.Height;

            HeaderFooterPrintedEventArgs printedHeaderArgs = new HeaderFooterPrintedEventArgs(
				this, e.Graphics, e.PageSettings, pagePadding, this.Header, headerPrintRect);
            this.OnPageHeaderPrinted(printedHeaderArgs);
            #endregion //Header Code

            #region Footer Code

            HeaderFooterPrintingEventArgs printFooterArgs = new HeaderFooterPrintingEventArgs(
				this, e.Graphics, e.PageSettings, pagePadding, this.Footer);
            this.OnPageFooterPrinting(printFooterArgs);

            Rectangle footerPrintRect = printFooterArgs.RectOverall;
            if (printFooterArgs.Handled == false)
            {
                this.Footer.PrintSection(e.Graphics, footerPrintRect, pageMarginBounds);
            }

            // now subtract this amount from our extended margin bounds and then calculate
            // the area for the body
            pagePadding.Height -= footerPrintRect.Height;

            // pagePadding loses only the footer's height here, and Y is unchanged, so the footer's
            // space comes off the bottom. Continuing the example, a footer 40 high leaves Y=150
            // and Height=810 for the body.
            HeaderFooterPrintedEventArgs printedFooterArgs = new HeaderFooterPrintedEventArgs(
				this, e.Graphics, e.PageSettings, pagePadding, this.Footer, footerPrintRect);

            this.OnPageFooterPrinted(printedFooterArgs);
            #endregion //Footer Code

            #region Body Code

            PageBodyPrintingEventArgs printBodyArgs = new PageBodyPrintingEventArgs(
				this, e.Graphics, e.PageSettings, pagePadding, this.PageBody);
            this.OnPageBodyPrinting(printBodyArgs);

            // As with the header and footer, the rectangle read back from the args after the
            // handlers decides where the body is drawn and what area the PrintPage handlers are
            // given.
            Rectangle bodyAreaRect = printBodyArgs.RectOverall;
            if (printBodyArgs.Handled == false)
            {
                // The body section is drawn before the PrintPage event is raised, so anything
                // drawn by PrintPage handlers lands on top of it.
                this.PageBody.PrintSection(e.Graphics, bodyAreaRect, pageMarginBounds);
            }

            // The base PrintPage event is raised only when no PageBodyPrinting handler handled the
            // body. If the body was handled, PrintDocument.PrintPage subscribers get nothing for
            // this page, and e.HasMorePages keeps whatever earlier handlers left in it.
            if (printBodyArgs.Handled == false)
            {
                PrintPageEventArgs eventArgs = e;

                Rectangle pageBodyMarginBounds = this.PageBody.GetSectionArea(bodyAreaRect, PageSectionArea.WithinPadding);

                // New args are built only when the body's inner area differs from the printer
                // margins, so PrintPage handlers see the body area as their MarginBounds. Because
                // handlers may then write to a different object than e, Cancel and HasMorePages
                // are copied back to e just below.
                if (pageBodyMarginBounds != e.MarginBounds)
                {
                    eventArgs = new PrintPageEventArgs(e.Graphics, pageBodyMarginBounds, e.PageBounds, e.PageSettings);
                }

                // call the base class print page
                this.OnPrintPageBody(eventArgs);

                // whatever happened, propagate to the original printpage event args
                e.Cancel = eventArgs.Cancel;
                e.HasMorePages = eventArgs.HasMorePages;
            }
            #endregion //Body Code

            #region PageBody Printed
            // PageBodyPrinted receives the remaining padded area, not bodyAreaRect. It is raised
            // whether or not the body was handled.
            PageBodyPrintedEventArgs printedBodyArgs = new PageBodyPrintedEventArgs(
                this, e.Graphics, e.PageSettings, pagePadding, this.PageBody);
            
            this.OnPageBodyPrinted(printedBodyArgs);
            #endregion // PageBody Printed

            #region Page Printed
            // The rectangles passed here are the ones actually used for header, footer and body,
            // after any handler changes.
            PagePrintedEventArgs printedArgs = new PagePrintedEventArgs(
                this,
                e.Graphics,
                e.PageSettings,
                headerPrintRect,
                footerPrintRect,
                bodyAreaRect);

            // Pass on whether anybody indicated they were not done printing.
            printedArgs.HasMorePages = e.HasMorePages;
            // PagePrinted receives the page's current HasMorePages and Cancel and may change them.
            // The values are copied back to e afterwards, so whatever PagePrinted handlers leave
            // decides whether another page follows.
            printedArgs.Cancel = e.Cancel;

            this.OnPagePrinted(printedArgs);

            // Roll any changes back out
            e.HasMorePages = printedArgs.HasMorePages;
            e.Cancel = printedArgs.Cancel;

            #endregion // Page Printed

        }

        /// <summary>
        /// Invoked when the query for information about the default page settings
        /// for the print operation has initialized.
        /// </summary>
        /// <param name="e">Event data.</param>
        /// <remarks>
        /// <para class="body">This method allows you to change printer default parameter values for printing the document (<see cref="System.Drawing.Printing.PrintDocument"/>).</para>
        /// <para class="body">The parameters are passed in via the <i>e</i> parameter and are of type <see cref="System.Drawing.Printing.QueryPageSettingsEventArgs"/>. The page is passed in via the <i>e.PageSettings.PageSize</i> parameter which is of type <see cref="System.Drawing.Printing.PaperSize"/>.</para>
        /// </remarks>
        protected override void OnQueryPageSettings(QueryPageSettingsEventArgs e)
        {
            base.OnQueryPageSettings(e);
        }

        #endregion //Base Class Overrides 

        #region Component About

        /// <summary>
        /// Properties pertaining to version and copyright information
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ParenthesizePropertyName(true)]
        [DesignOnly(true)]
        [Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(UITypeEditor))]
        [LocalizedDescription("LD_UltraPrintDocument_P_About")]
        [LocalizedCategory("LC_Design")]
        public object About
        {
            get { return null; }
        }

        #endregion //Component About

        #region IUltraLicensedComponent Interface

        UltraLicense IUltraLicensedComponent.License
        {
            get { return this.license; }
        }

        #endregion // IUltraLicensedComponent Interface

        #region IPersistComponentSettings Members

        /// <summary>
        /// Loads UltraPrintDocument state from the settings persistence stream
        /// </summary>
        public void LoadComponentSettings()
        {
            // The preferred format is tried first and the other format is used as a fallback, so
            // data stored in the other format can still be loaded. The fallback's result is not
            // checked, and a failure of both is not reported to the caller.
            bool settingsLoaded = false;
            bool tryBinaryFirst = true;

            // Any value other than Binary or Xml leaves tryBinaryFirst at true.
            switch (this.saveSettingsFormat)
            {
                case SaveSettingsFormat.Binary:
                    tryBinaryFirst = true;
                    break;
                case SaveSettingsFormat.Xml:
                    tryBinaryFirst = false;
                    break;
            }

            if (tryBinaryFirst)
            {
                settingsLoaded = this.LoadComponentSettingsBinary();

                if (!settingsLoaded)
                {
                    this.LoadComponentSettingsXml();
                }
            }
            else
            {
                settingsLoaded = this.LoadComponentSettingsXml();

                if (!settingsLoaded)
                {
                    this.LoadComponentSettingsBinary();
                }
            }
        }

        private bool LoadComponentSettingsBinary()
        {
            bool settingsLoaded = false;

            byte[] data = this.Settings.BinaryData;
            // Missing or empty data counts as not loaded, which lets LoadComponentSettings fall
            // back to XML.
            if (data != null && data.Length > 0)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(data, 0, data.Length);
                    // The stream is rewound after copying so that deserializing starts at the
                    // first byte.
                    ms.Position = 0;

                    // Any exception, including data in an unexpected format, is swallowed and
                    // reported as false.
                    try
                    {
                        this.LoadFromBinary(ms);
                        settingsLoaded = true;
                    }
                    catch
                    {
                    }
                }
            }

            return settingsLoaded;
        }

        /// <summary>
        /// Reset the UltrapRintDocument application settings
        /// </summary>
        public void ResetComponentSettings()
        {
            this.Settings.Reset();
        }

        /// <summary>
        /// Saves UltraPrintDocument state to the settings persistence stream
        /// </summary>
        public void SaveComponentSettings()
        {
            // Any format value other than Xml is saved as binary.
            bool saveBinary = true;

            switch (this.saveSettingsFormat)
            {
                case SaveSettingsFormat.Binary:
                    saveBinary = true;
                    break;
                case SaveSettingsFormat.Xml:
                    saveBinary = false;
                    break;
            }

            // The stream only carries data from the serializer to the settings object and is
            // disposed once the chosen helper has stored the result.
            using (MemoryStream ms = new MemoryStream())
            {
                if (saveBinary)
                    this.SaveComponentSettingsAsBinary(ms);
                else
                    this.SaveComponentSettingsAsXml(ms);
            }
        }

        /// <summary>
        /// Specify whether the UltraPrintDocument persists its settings
        /// </summary>
        [LocalizedDescription("LD_UltraPrintDocument_P_SaveSettings")]
        [LocalizedCategory("LC_Serialization")]
        [DefaultValue(false)]
        public bool SaveSettings
        {
            get { return this.saveSettings; }
            set
            {
                this.saveSettings = value;
            }
        }

        /// <summary>
        ///  Specify the name of the settings key that the UltraPrintDocument will save its settings under
        /// </summary>
        [LocalizedDescription("LD_UltraPrintDocument_P_SettingsKey")]
        [LocalizedCategory("LC_Serialization")]
        public string SettingsKey
        {
            get { return this.settingsKey; }
            set
            {
                this.settingsKey = value;
            }
        }
        #endregion //IPersistComponentSettings Members


        #region Inner Classes

        /// <summary>
        /// Supplies the print document the ability to persist its settings using application settings objects.
        /// </summary>
        [SettingsGroupName("Infragistics.Win.Printing.UltraPrintDocument")]
        public class UltraPrintDocumentApplicationSettings : UltraApplicationSettingsBase
        {
            public UltraPrintDocumentApplicationSettings(IComponent owner, string settingsKey)
                : base(owner, settingsKey)
            {}

            /// <summary>
            /// This is a per-user setting. The indexer key must match the property name for the
            /// settings provider to persist the value.
            /// </summary>
            [UserScopedSetting]
            public byte[] BinaryData
            {
                get { return (byte[])this["BinaryData"]; }
                set { this["BinaryData"] = value; }
            }

            /// <summary>
            /// This is a per-user setting. It holds the SOAP text written by
            /// SaveComponentSettingsAsXml.
            /// </summary>
            [UserScopedSetting]
            public string XmlData
            {
                get { return (string)this["XmlData"]; }
                set { this["XmlData"] = value; }
            }
        }
        #endregion // Inner Classes
    }
    #endregion // UltraPrintDocument Class
}
