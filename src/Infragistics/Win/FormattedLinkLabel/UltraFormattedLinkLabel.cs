using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using Infragistics.Shared;
using Infragistics.Win.Misc;
using System.Drawing;
using System.Drawing.Design;
using Infragistics.Win.UltraWinEditors;
namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// Displays formatted text and links for scenarios that don't require editing. Unlike <see cref="UltraFormattedTextEditor"/>
	/// the <b>UltraFormattedLinkLabel</b> does not enter edit mode when clicked.
	/// </summary>
	[DesignerAttribute("Infragistics.Win.FormattedLinkLabel.Design.UltraFormattedLinkLabelDesigner," + AssemblyRef.WinDesign )]
	[ToolboxBitmap(typeof(Infragistics.Win.Misc.ControlBase), "ToolboxBitmaps.CLR2.UltraFormattedLinkLabel.png")]
	[LocalizedDescription("LD_UltraFormattedLinkLabel")]
    [LicenseProvider(typeof(UltraLicenseProvider))]
    [UltraLicense("UltraFormattedLinkLabel")]
    public class UltraFormattedLinkLabel : UltraFormattedTextEditorBase, IUltraLicensedComponent
	{
        private UltraLicense license;

		/// <summary>
		/// Initializes a new <see cref="UltraFormattedLinkLabel"/>
		/// </summary>
		public UltraFormattedLinkLabel()
		{
            // The validated license is kept for IUltraLicensedComponent.License. A missing license
            // file is ignored and leaves the license null, but any other validation exception
            // still escapes the constructor.
            try
            {
                this.license = LicenseManager.Validate(typeof(UltraFormattedLinkLabel), this) as UltraLicense;    
            }
            catch( System.IO.FileNotFoundException ) { }
		}

		#region License

		#region About
        /// <summary>
		/// Infragistics component information
		/// </summary>
		/// <remarks>
		/// <p class="body">Provides about information about the Infragistics component.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraFormattedLinkLabel_P_About")]
		[LocalizedCategory("LC_Design")]
		[Editor(typeof(AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]		
		[DesignerSerializationVisibilityAttribute( DesignerSerializationVisibility.Hidden )]
		[ParenthesizePropertyName(true)]
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DesignOnly(true)]
		public object About
		{
			get
			{	
				// Always returns null. The value only exists so the designer shows the About
				// editor.
				return null;
			}	
		}
		#endregion //About

		/// <summary>
		/// Returns the component's license instance.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// Returns the component's license instance. Used by the system to determine if the component is a licensed instance.
		/// </p>
		/// </remarks>
		UltraLicense IUltraLicensedComponent.License
		{
			get
			{
				return this.license;
			}
		}

		#endregion //License

		#region Events

		/// <summary>
		/// Hidden since the label does not take part in tab navigation.
		/// </summary>
		[ DefaultValue(false), Browsable( false ), EditorBrowsable( EditorBrowsableState.Never ) ]
		public new bool TabStop
		{ 
			get
			{
				return base.TabStop;
			}
			set
			{
				base.TabStop = value;
			}
		}
		#endregion //Events

		#region Infragistics Source Cleanup (Region)




















#region DefaultImeMode
		/// <summary>
		/// Default to ImeMode.Disabled for embeddable editors
		/// </summary>
		protected override System.Windows.Forms.ImeMode DefaultImeMode 
		{
			get 
			{
				// The default is Disable, which differs from the NoControl given in the ImeMode
				// summary below.
				return ImeMode.Disable;
			}
		}
#endregion // DefaultImeMode

#region ImeMode
		/// <summary>
		/// Default to ImeMode.NoControl for embeddable editors
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[Browsable( false )]
		public new System.Windows.Forms.ImeMode ImeMode
		{
			get { return base.ImeMode; }
			set { base.ImeMode = value; }
		}
#endregion // ImeMode

		#endregion // Infragistics Source Cleanup (Region)

		#region CreateComponentRole

		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
		{
			return new Infragistics.Win.Misc.MiscControlRole( this, Infragistics.Win.Misc.StyleUtils.ComponentType.UltraFormattedLinkLabel );
		}
		#endregion // CreateComponentRole

		#region CreateEditorOwner

		/// <summary>
		/// Canned implementation of the <i>CreateEditorOwner</i>. This should be overriden by all the derived classes.
		/// </summary>
		/// <returns>An instance of a class that derives <i>EditorOwnerInfo</i>abstract class.</returns>
		protected override Infragistics.Win.EmbeddableEditorOwnerBase CreateEditorOwner()
		{
			// Supplies the link-label owner, whose mouse handling eats clicks so the control never
			// enters edit mode.
			return new FormattedLinkLabelOwnerInfo(this);
		}
		#endregion //CreateEditorOwner

		#region CreateControlUIElement

		internal override FormattedTextEditorControlUIElementBase CreateControlUIElement()
		{
			// Must be a FormattedLinkLabelControlUIElement, because the UIElement property casts
			// ControlUIElement to that type.
			return new FormattedLinkLabelControlUIElement(this);
		}
		#endregion //CreateControlUIElement

		#region UIElement

		/// <summary>
		/// Returns the top level <see cref="UIElement"/> of the UltraLinkLabel control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibilityAttribute( DesignerSerializationVisibility.Hidden )]
		public FormattedLinkLabelControlUIElement UIElement
		{
			get { return (FormattedLinkLabelControlUIElement)this.ControlUIElement; }
		}
		#endregion // UIElement
		#region Infragistics Source Cleanup (Region)




#region ResolveDefaultColors

		/// <summary>
		/// Resolves properties that were not requested including the default colors when appropriate.
		/// </summary>
		/// <param name="appData">An appearance data instance that will be initialized.</param>
		/// <param name="requestedProps">A flag indicating which properties should be initialized</param>
		internal override void ResolveDefaultColors(ref AppearanceData appData, ref AppearancePropFlags requestedProps)
		{
			
			// Each resolved flag is cleared with XOR, which is safe only because the bit was just
			// tested as set, so later resolvers skip it.
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColor ))
			{
				appData.BackColor = this.BackColor;
				requestedProps ^= AppearancePropFlags.BackColor;
			}
			
			if ( 0 != ( requestedProps & AppearancePropFlags.ForeColor ))
			{
				appData.ForeColor = this.ForeColor;
				requestedProps ^= AppearancePropFlags.ForeColor;
			}
			
			if ( 0 != ( requestedProps & AppearancePropFlags.BackColorDisabled ))
			{
				// The disabled back color and border colors come from system colors, not from the
				// control's properties.
				appData.BackColorDisabled = SystemColors.Control;
				requestedProps ^= AppearancePropFlags.BackColorDisabled;
			}
			
			if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor ))
			{
				appData.BorderColor = SystemColors.WindowFrame;
				requestedProps ^= AppearancePropFlags.BorderColor;
			}
			
			if ( 0 != ( requestedProps & AppearancePropFlags.BorderColor3DBase ))
			{
				appData.BorderColor3DBase = SystemColors.Control;
				requestedProps ^= AppearancePropFlags.BorderColor3DBase;
			}

		}

#endregion // ResolveDefaultColors

		#endregion // Infragistics Source Cleanup (Region)


        #region PerformAction
        /// <summary>
        /// Performs the specified action.
        /// </summary>
        /// <param name="actionCode">The action that is to be performed.</param>
        /// <param name="shift">Value indicating whether the shift key was pressed.</param>
        /// <param name="control">Value indicating whether the control key was pressed.</param>
        /// <returns>True if the action was performed; otherwise returns false.</returns>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public override bool PerformAction( FormattedLinkEditorAction actionCode, bool shift, bool control )
        {
            // This only forwards to the base. The override exists to hide the method from
            // IntelliSense.
            return base.PerformAction(actionCode, shift, control);
        }
        #endregion //PerformAction
    }
}
