using System;
using System.Windows.Forms;
using System.ComponentModel;



using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// Provides a runtime interface to the Application Styling Editor of
    /// the Infragistics Application Styling Feature.
    /// </summary>
    /// <remarks>
    /// <p class="body">The ApplicationStyling component is placed on a form
    /// that has an Infragistics control to configure or to allow the user of
    /// that control to configure the application styling at runtime.</p>
    /// <p class="body">When the <see cref="ShowRuntimeApplicationStylingEditor"/>
    /// method is called the Application Styling Editor is displayed.</p>
    /// </remarks>
    [Infragistics.Shared.LocalizedDescription("LD_AppStylistRuntime")]
    [DesignerAttribute("Infragistics.Shared.UltraComponentDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
    [LicenseProviderAttribute(typeof(Infragistics.Shared.UltraLicenseProvider))]
    [System.Drawing.ToolboxBitmap(typeof(AppStylistSupport), "ToolboxBitmaps.CLR2.AppStylistRuntime.png")]
    [ToolboxItemFilter("System.Windows.Forms", ToolboxItemFilterType.Allow)]
    [UltraLicense("AppStylistRuntime")]
    public class AppStylistRuntime : Infragistics.Win.UltraComponentBase, Infragistics.Shared.IUltraLicensedComponent
    {
        // Private variables.

        private System.ComponentModel.Container components;
        private UltraLicense _license = null;
        private string styleLibraryName = string.Empty;

        /// <summary>
        /// The controller for the component.
        /// </summary>
        private MainForm _mainForm = null;

        /// <summary>
        /// The ApplicationStyling identifying name for the Infragistics Built-In Styles.
        /// </summary>
        public const string DesignerStyleLibraryName = "AppStylistDesignerStyleLibrary";

        #region License & Version Checking

        /// <summary>
        /// Initializes a new <see cref="AppStylistRuntime"/>
		/// </summary>
        [System.Security.SecuritySafeCritical]
        public AppStylistRuntime(System.ComponentModel.IContainer container)
            : this()
        {
            // A null container is allowed; the component is then not tracked by any container and
            // must be disposed by the caller.
            if ( container != null )
                container.Add( this );
        }

        /// <summary>
        /// Initializes a new <see cref="AppStylistRuntime"/>
		/// </summary>
        [System.Security.SecuritySafeCritical]
        public AppStylistRuntime()
        {
            // A missing license file is swallowed so the component can still be constructed;
            // _license then stays null, and Dispose and the License property both allow for that.
            try
            {
                this._license = LicenseManager.Validate(typeof(AppStylistRuntime), this) as UltraLicense;
            }
            catch (System.IO.FileNotFoundException)
            {
            }

            InitializeComponent();
        }

        /// <summary>
        /// This property exists only to open the about dialog from the property grid and always
        /// returns null at run time.
        /// </summary>
        [System.ComponentModel.DesignOnly(true)]
        [Infragistics.Shared.LocalizedDescription("LD_AppStylistRuntime_P_About")]
        [Infragistics.Shared.LocalizedCategory("LC_Design")]
        [Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ParenthesizePropertyName(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object About
        {
            get
            {
                return null;
            }
        }

        UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
        {
            get
            {
                return this._license;
            }
        }

        #endregion // License & Version Checking

        #region Propeties

        private MainForm MainForm
        {
            get
            {
                // The editor is created lazily on first use and positioned only once, so a later
                // show keeps wherever the user moved it.
                if ( this._mainForm == null )
                {
                    this._mainForm = new MainForm();
                    Infragistics.Win.AppStyling.Runtime.Utilities.PositionFormAtTopRightScreenEdge( _mainForm );
                }
                return this._mainForm;
            }
        }

        /// <summary>
        /// Returns or sets the StyleLibraryName.
        /// </summary>
        /// <remarks>
        /// <p class="body">A null value is stored as an empty string. When the
        /// editor has already been created it is updated with the new name.</p>
        /// </remarks>
        [Infragistics.Shared.LocalizedDescription("LD_AppStylistRuntime_P_StyleLibraryName")]
        [System.ComponentModel.DefaultValue("")]
        public string StyleLibraryName
        {
            get
            {
                return this.styleLibraryName;
            }
            set
            {
                // Null is normalised to an empty string so the field is never null and matches the
                // DefaultValue of "".
                if ( null == value )
                    value = string.Empty;

                // Equal names are ignored so the editor is not refreshed without cause.
                if ( value != this.styleLibraryName )
                {
                    this.styleLibraryName = value;

                    // The field is used rather than the MainForm property so that setting the name
                    // never creates the editor.
                    if ( null != this._mainForm )
                        this._mainForm.UpdateStyleLibraryName( value );
                }
            }
        }

        /// <summary>
        /// Returns the name of the file used for the current style library, or
        /// null (Nothing in Visual Basic) if the editor has not been created.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public string CurrentFileName
        {
            get
            {
                // The field is read directly so asking for the file name does not create the
                // editor as a side effect.
                if ( this._mainForm == null )
                    return null;
                else
                    return this._mainForm.CurrentFileName;
            }
        }
        #endregion // Propeties

        #region Methods

        /// <summary>
        /// If the Application Styling Editor has been created this method
        /// initializes it with the current values.
        /// </summary>
        public void LoadFromStyleManager()
        {
            // Without this check the MainForm property would create the editor and position it
            // just to load values that nobody is viewing.
            if ( this._mainForm == null )
                return;

            this.MainForm.LoadFromStyleManager();

        }

        /// <summary>
        /// This method will display the ApplicationStyle Editor allowing the
        /// user to configure the significant properties that effect Infragistics
        /// control appearances and behaviors through Application Styling
        /// Roles.
        /// </summary>
        /// <param name="owningForm">The owning form for the ApplicationStyle
        /// Editor.</param>
        /// <param name="mainWindowCaption">An optional caption text for the
        /// ApplicationStyle Editor.</param>
        public void ShowRuntimeApplicationStylingEditor( Form owningForm, string mainWindowCaption )
        {
            // A null owner leaves any owner set by an earlier call in place.
            if ( null != owningForm )
                this.MainForm.Owner = owningForm;

            // An empty or null caption keeps the editor's current caption.
            if ( !string.IsNullOrEmpty( mainWindowCaption ) )
                this.MainForm.SetFormInfo( mainWindowCaption );

            // The name is pushed on every show, because the setter only forwards it once the
            // editor exists and an earlier value may never have reached it.
            this.MainForm.UpdateStyleLibraryName(styleLibraryName);

            // Reloading from the style manager only while hidden keeps a second call on an open
            // editor from discarding the user's unsaved edits in it.
            if (!this.MainForm.Visible)
                this.MainForm.LoadFromStyleManager();

            this.MainForm.Show();
        }

        #endregion // Methods

        #region Dispose

        /// <summary>
        /// Disposes of the managed and unmanaged resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The editor, container and license are owned by this component and are released only
            // on explicit disposal, not from a finalizer.
            if (disposing)
            {
                if ( null != this._mainForm )
                    this._mainForm.Dispose();

                if ( null != this.components )
                    this.components.Dispose();

                if ( null != this._license )
                    this._license.Dispose();
            }

            // The base class is always called, whether or not disposing is true.
            base.Dispose(disposing);
        }
        #endregion // Dispose

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion // Component Designer generated code

    }
}
