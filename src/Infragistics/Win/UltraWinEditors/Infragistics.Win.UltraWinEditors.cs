namespace Infragistics.Win.UltraWinEditors
{
	using System; 


	using Infragistics.Shared.Serialization;
	using Infragistics.Win.UltraWinEditors;

	using System.ComponentModel;
	using System.Windows.Forms;
	using System.ComponentModel.Design;
	using System.Security.Permissions;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Drawing.Design;

	using Infragistics.Shared;
	using Infragistics.Win;

	/// <summary>
	/// A control which allows the hosting of a control within the UltraGrid.
	/// </summary>
	[Designer("Infragistics.Win.UltraWinEditors.UltraControlContainerEditorDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.ComponentModel.Design.IDesigner))]
	[ToolboxItemFilter("System.Windows.Forms", ToolboxItemFilterType.Allow)]
	[ToolboxBitmap(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraControlContainerEditor.png")]
	[DefaultProperty("RenderingControl")]
	[LicenseProvider(typeof(UltraLicenseProvider))]
    [Infragistics.Shared.UltraLicense("UltraControlContainerEditor")]
	[LocalizedDescription("LD_UltraControlContainerEditor")]
	[System.Diagnostics.CodeAnalysis.SuppressMessage( "Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Type name chosen to match name in design-time and documentation" )]
	public class UltraControlContainerEditor : Infragistics.Win.UltraComponentBase, Infragistics.Shared.IUltraLicensedComponent, IProvidesEmbeddableEditor, ISupportInitialize, Infragistics.Win.INamedComponent
	{
		#region Private Members

			// License instance
		//
		private UltraLicense		license			= null;
		private ControlContainerEditor	editor	= null;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// UltraControlContainerEditor constructor
		/// </summary>
		public UltraControlContainerEditor()
		{
			// A missing license file leaves the license null and does not stop construction. Other
			// validation exceptions still propagate.
			try
			{
				// Get the license info
				//
				this.license = LicenseManager.Validate(typeof(UltraControlContainerEditor), this) as UltraLicense;
			}
			catch ( System.IO.FileNotFoundException )
			{
			}

			// call this to bring up the designer in the case they dbl click the control
			//
			this.InitializeComponent();
		}

		/// <summary>
		/// UltraControlContainerEditor constructor
		/// </summary>
		public UltraControlContainerEditor(System.ComponentModel.IContainer container) : this()
		{
			// The container passed in must not be null; a null container throws here, after the
			// parameterless constructor has already run.
			container.Add(this);
		}

		#endregion Constructor

		#region Public Properties

			#region ApplyOwnerAppearanceToEditingControl
		/// <summary>
		/// Applies the resolved appearance of the owner to the editing control. Default is <b>True</b>.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// When this property is set to true, the Resolved Appearance for the owner,
		/// will be applied to the editing control as it is sited in or out of the grid.
		/// <p class="note"><b>Note: </b>If you want to use the Resolved Appearance there is
		/// a chance that changing any resolved appearance property will cause a performance hit.</p>
		/// </para>
		/// </remarks>
		/// <value>The ApplyOwnerAppearanceToEditingControl is a boolean where True causes the
		/// grid to apply the UltraGribBand's Resolved Appearance to the editing control
		/// and False  causes the editing control to retain its current appearance.</value>
		/// <seealso cref="EditingControl"/>
		[LocalizedDescription( "LD_UltraControlContainerEditor_P_ApplyOwnerAppearanceToEditingControl" )]
		[LocalizedCategory( "LC_Appearance" )]
		public bool ApplyOwnerAppearanceToEditingControl
		{
			get
			{
				return this.ControlContainerEditor.ApplyOwnerAppearanceToEditingControl;
			}

			set
			{
				// The setter returns early on an unchanged value, so a property-change
				// notification is sent only on a real change. The other wrapped properties below
				// follow the same rule.
				if ( this.ControlContainerEditor.ApplyOwnerAppearanceToEditingControl == value )
					return;

				this.ControlContainerEditor.ApplyOwnerAppearanceToEditingControl = value;

				// Fire a PropertyChangeNotification
				//
				this.NotifyPropChange( ControlContainerPropertyIds.ApplyOwnerAppearanceToEditingControl );
			}
		}

		/// <summary>
		/// Determines whether the <see cref="ApplyOwnerAppearanceToEditingControl"/> property should be persisted.
		/// </summary>
		/// <returns>True if the <see cref="ApplyOwnerAppearanceToEditingControl"/> property should be persisted; otherwise, false.</returns>
		/// <seealso cref="ApplyOwnerAppearanceToEditingControl"/>
		/// <seealso cref="ResetApplyOwnerAppearanceToEditingControl"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeApplyOwnerAppearanceToEditingControl()
		{
			// This is persisted only when false, since true is the default that Reset restores.
			return !this.ControlContainerEditor.ApplyOwnerAppearanceToEditingControl;
		}

		/// <summary>
		/// Resets the <see cref="ApplyOwnerAppearanceToEditingControl"/> property to its default value.
		/// </summary>
		/// <seealso cref="ApplyOwnerAppearanceToEditingControl"/>
		/// <seealso cref="ShouldSerializeApplyOwnerAppearanceToEditingControl"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetApplyOwnerAppearanceToEditingControl()
		{
			this.ApplyOwnerAppearanceToEditingControl = true;
		}
			#endregion ApplyOwnerAppearanceToEditingControl

			#region EditingControl

		/// <summary>
		///  The dialog container that will be displayed when editing the grid.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This control is displayed when the grid enters edit mode. The ultragrid does
		/// not cache the editing control.  Instead, the ultragrid uses the 
		/// <b>EditingControl</b> when it is needed and removes it when it is not.
		/// The grid automatically places the editing control in the band and size it.
		/// </para>
		/// </remarks>
		/// <seealso cref="ApplyOwnerAppearanceToEditingControl"/>
		[LocalizedDescription( "LD_UltraControlContainerEditor_P_EditingControl" )]
		[LocalizedCategory( "LC_Behavior" )]
        public Control EditingControl
		{
			get
			{
				return this.ControlContainerEditor.EditingControl;
			}

			set
			{
				if ( this.ControlContainerEditor.EditingControl == value )
					return;

				this.ControlContainerEditor.EditingControl = value;

				// Fire a PropertyChangeNotification
				//
				this.NotifyPropChange( ControlContainerPropertyIds.EditingControl );
			}
		}

		/// <summary>
		/// Determines whether the <see cref="EditingControl"/> property should be persisted.
		/// </summary>
		/// <returns>True if the <see cref="EditingControl"/> property should be persisted; otherwise, false.</returns>
		/// <seealso cref="EditingControl"/>
		/// <seealso cref="ResetEditingControl"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeEditingControl()
		{
			// This is persisted only when a control is assigned, because null is the reset value.
			return ( null != this.ControlContainerEditor.EditingControl );
		}

		/// <summary>
		/// Resets the <see cref="EditingControl"/> property to its default value.
		/// </summary>
		/// <seealso cref="EditingControl"/>
		/// <seealso cref="ShouldSerializeEditingControl"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetEditingControl()
		{
			this.EditingControl = null;
		}

			#endregion EditingControl

			#region EditingControlPropertyName
		/// <summary>
		/// Gets or sets the name of the property on the editing control object where the current value is maintained.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// When the editor sets the initial value of the editor control, it uses the
		/// <b>EditingControlPropertyName</b> to determine which property to set on the  
		/// editing control. When the editing control needs to provide the value back 
		/// to the editor (for instance, when the editing control's contents are being committed)  
		/// it will access the property identified by the <b>EditingControlPropertyName</b>.  
		/// </para>
		/// </remarks>
		/// <seealso cref="RenderingControlPropertyName"/>
		[LocalizedDescription( "LD_UltraControlContainerEditor_P_EditingControlPropertyName" )]
		[LocalizedCategory( "LC_Behavior" )]
		[Editor( "Infragistics.Win.EditingControlPropertyNameUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor) )]
		public string EditingControlPropertyName
		{
			get
			{
				return this.ControlContainerEditor.EditingControlPropertyName;
			}

			set
			{
				if ( this.ControlContainerEditor.EditingControlPropertyName == value )
					return;

				this.ControlContainerEditor.EditingControlPropertyName = value;

				// Fire a PropertyChangeNotification
				//
				this.NotifyPropChange( ControlContainerPropertyIds.EditingControlPropertyName );
			}
		}

		/// <summary>
		/// Determines whether the <see cref="EditingControlPropertyName"/> property should be persisted.
		/// </summary>
		/// <returns>True if the <see cref="EditingControlPropertyName"/> property should be persisted; otherwise, false.</returns>
		/// <seealso cref="EditingControlPropertyName"/>
		/// <seealso cref="ResetEditingControlPropertyName"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeEditingControlPropertyName()
		{
			return ( null != this.ControlContainerEditor.EditingControlPropertyName );
		}

		/// <summary>
		/// Resets the <see cref="EditingControlPropertyName"/> property to its default value.
		/// </summary>
		/// <seealso cref="EditingControlPropertyName"/>
		/// <seealso cref="ShouldSerializeEditingControlPropertyName"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetEditingControlPropertyName()
		{
			this.EditingControlPropertyName = null;
		}
			#endregion EditingControlPropertyName
			#region ApplyOwnerAppearanceToRenderingControl
		/// <summary>
		/// Applies the resolved appearance of the owner to the rendering control. Default is <b>True</b>.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// When this property is set to true, the Resolved Appearance for the UltraGridBand,
		/// will be applied to the rendering control as it is sited in or out of the grid.
		/// <p class="note"><b>Note: </b>If you want to use the Resolved Appearance there is
		/// a chance that changing any resolved appearance property will cause a performance hit.</p>
		/// </para>
		/// </remarks>
		/// <value>The ApplyOwnerAppearanceToRenderingControl is a boolean where True causes the
		/// grid to apply the UltraGridBand's Resolved Appearance to the rendering control
		/// and False  causes the rendering control to retain its current appearance.</value>
		/// <seealso cref="RenderingControl"/>
		[LocalizedDescription( "LD_UltraControlContainerEditor_P_ApplyOwnerAppearanceToRenderingControl" )]
		[LocalizedCategory( "LC_Appearance" )]
		public bool ApplyOwnerAppearanceToRenderingControl
		{
			get
			{
				return this.ControlContainerEditor.ApplyOwnerAppearanceToRenderingControl;
			}

			set
			{
				if ( this.ControlContainerEditor.ApplyOwnerAppearanceToRenderingControl == value )
					return;

				this.ControlContainerEditor.ApplyOwnerAppearanceToRenderingControl = value;

				// Fire a PropertyChangeNotification
				//
				this.NotifyPropChange( ControlContainerPropertyIds.ApplyOwnerAppearanceToRenderingControl );
			}
		}

		/// <summary>
		/// Determines whether the <see cref="ApplyOwnerAppearanceToRenderingControl"/> property should be persisted.
		/// </summary>
		/// <returns>True if the <see cref="ApplyOwnerAppearanceToRenderingControl"/> property should be persisted; otherwise, false.</returns>
		/// <seealso cref="ApplyOwnerAppearanceToRenderingControl"/>
		/// <seealso cref="ResetApplyOwnerAppearanceToRenderingControl"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeApplyOwnerAppearanceToRenderingControl()
		{
			// Same rule as the editing-control flag: only the non-default false is persisted.
			return !this.ControlContainerEditor.ApplyOwnerAppearanceToRenderingControl;
		}

		/// <summary>
		/// Resets the <see cref="ApplyOwnerAppearanceToRenderingControl"/> property to its default value.
		/// </summary>
		/// <seealso cref="ApplyOwnerAppearanceToRenderingControl"/>
		/// <seealso cref="ShouldSerializeApplyOwnerAppearanceToRenderingControl"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetApplyOwnerAppearanceToRenderingControl()
		{
			this.ApplyOwnerAppearanceToRenderingControl = true;
		}
			#endregion ApplyOwnerAppearanceToRenderingControl

			#region RenderingControl

		/// <summary>
		///  The dialog container that will be displayed when rendering the grid.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This control is displayed while the cell that contains the container is not selected.  
		/// If the <b>RenderingControl</b> is NULL, the container is rendered as disabled.
		/// </para>
		/// </remarks>
		/// <seealso cref="ApplyOwnerAppearanceToRenderingControl"/>
		[LocalizedDescription( "LD_UltraControlContainerEditor_P_RenderingControl" )]
		[LocalizedCategory( "LC_Behavior" )]
        public Control RenderingControl
		{
			get
			{
				return this.ControlContainerEditor.RenderingControl;
			}

			set
			{
				if ( this.ControlContainerEditor.RenderingControl == value )
					return;

				this.ControlContainerEditor.RenderingControl = value;

				// Fire a PropertyChangeNotification
				//
				this.NotifyPropChange( ControlContainerPropertyIds.RenderingControl );
			}
		}

		/// <summary>
		/// Determines whether the <see cref="RenderingControl"/> property should be persisted.
		/// </summary>
		/// <returns>True if the <see cref="RenderingControl"/> property should be persisted; otherwise, false.</returns>
		/// <seealso cref="RenderingControl"/>
		/// <seealso cref="ResetRenderingControl"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeRenderingControl()
		{
			return ( null != this.RenderingControl );
		}

		/// <summary>
		/// Resets the <see cref="RenderingControl"/> property to its default value.
		/// </summary>
		/// <seealso cref="RenderingControl"/>
		/// <seealso cref="ShouldSerializeRenderingControl"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetRenderingControl()
		{
			this.RenderingControl = null;
		}

			#endregion RenderingControl

			#region RenderingControlPropertyName
		/// <summary>
		/// Gets or sets the name of the property on the rendering control object where the current value is maintained.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// When editor graphically displays a value, it uses the
		/// <b>RenderingControlPropertyName</b> to determine which property to set on the  
		/// rendering control. 
		/// </para>
		/// </remarks>
		/// <seealso cref="EditingControlPropertyName"/>
		[LocalizedDescription( "LD_UltraControlContainerEditor_P_RenderingControlPropertyName" )]
		[LocalizedCategory( "LC_Behavior" )]
		[Editor( "Infragistics.Win.RenderingControlPropertyNameUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(System.Drawing.Design.UITypeEditor) )]
		public string RenderingControlPropertyName
		{
			get
			{
				return this.ControlContainerEditor.RenderingControlPropertyName;
			}

			set
			{
				if ( this.ControlContainerEditor.RenderingControlPropertyName == value )
					return;

				this.ControlContainerEditor.RenderingControlPropertyName = value;

				// Fire a PropertyChangeNotification
				//
				this.NotifyPropChange( ControlContainerPropertyIds.RenderingControlPropertyName );
			}
		}

		/// <summary>
		/// Determines whether the <see cref="RenderingControlPropertyName"/> property should be persisted.
		/// </summary>
		/// <returns>True if the <see cref="RenderingControlPropertyName"/> property should be persisted; otherwise, false.</returns>
		/// <seealso cref="RenderingControlPropertyName"/>
		/// <seealso cref="ResetRenderingControlPropertyName"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeRenderingControlPropertyName()
		{
			return ( null != this.RenderingControlPropertyName );
		}

		/// <summary>
		/// Resets the <see cref="RenderingControlPropertyName"/> property to its default value.
		/// </summary>
		/// <seealso cref="RenderingControlPropertyName"/>
		/// <seealso cref="ShouldSerializeRenderingControlPropertyName"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetRenderingControlPropertyName()
		{
			this.RenderingControlPropertyName = null;
		}
			#endregion RenderingControlPropertyName

			#region EnterEditModeMouseBehavior

		/// <summary>
		/// Specifies how single clicking on the editor behaves.
		/// </summary>
		/// <remarks>
		/// <para class="body">When this property is set to <b>EnterEditModeAndDropDown</b>, single clicking
		/// on the editor will enter edit mode and will simulate the drop down button being clicked. Single 
		/// clicking on the drop down button will open the drop down as well. When the property is set 
		/// to <b>EnterEditModeOnly</b>, clicking on the drop down button will open the drop down but single 
		/// clicking the editor will not enter edit mode.  Only through keyboard use will edit mode be entered.
		/// </para>
		/// </remarks>
		[LocalizedDescription( "LD_UltraControlContainerEditor_P_EnterEditModeMouseBehavior" )]
		[LocalizedCategory( "LC_Behavior" )]
		public EnterEditModeMouseBehavior EnterEditModeMouseBehavior
		{
			get
			{
				return this.ControlContainerEditor.EnterEditModeMouseBehavior;
			}
			set
			{
				if( this.ControlContainerEditor.EnterEditModeMouseBehavior != value )
				{
					this.ControlContainerEditor.EnterEditModeMouseBehavior = value;

					this.NotifyPropChange( ControlContainerPropertyIds.EnterEditModeMouseBehavior );
				}
			}
		}

		/// <summary>
		/// Determines whether the <see cref="EnterEditModeMouseBehavior"/> property should be persisted.
		/// </summary>
		/// <returns>True if the <see cref="EnterEditModeMouseBehavior"/> property should be persisted; otherwise, false.</returns>
		/// <seealso cref="EnterEditModeMouseBehavior"/>
		/// <seealso cref="ResetEnterEditModeMouseBehavior"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeEnterEditModeMouseBehavior()
		{
			// EnterEditModeOnly is the default, matching ResetEnterEditModeMouseBehavior. Any
			// other value is persisted.
			return ( EnterEditModeMouseBehavior.EnterEditModeOnly != this.EnterEditModeMouseBehavior );
		}

		/// <summary>
		/// Resets the <see cref="EnterEditModeMouseBehavior"/> property to its default value.
		/// </summary>
		/// <seealso cref="EnterEditModeMouseBehavior"/>
		/// <seealso cref="ShouldSerializeEnterEditModeMouseBehavior"/>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetEnterEditModeMouseBehavior()
		{
			this.EnterEditModeMouseBehavior = Infragistics.Win.UltraWinEditors.EnterEditModeMouseBehavior.EnterEditModeOnly;
		}

			#endregion EnterEditModeMouseBehavior

			#region ContainingControl

		/// <summary>
		/// The <see cref="ContainerControl"/> that contains this component.
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// If the component is dropped onto a form in the design-time environment, it
		/// will attempt to determine the form that contains it.
		/// </p>
		/// </remarks>
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public ContainerControl ContainingControl
		{
			get
			{
				return this.containingControl;
			}

			set
			{
				// Assigning the same container again is a no-op. A change unregisters the named
				// component only if a container was already set, and registers it again at run
				// time only when not between BeginInit and EndInit. Registration happens before
				// the field changes.
				if ( value != this.containingControl )
				{
					if ( this.containingControl != null )
						NamedComponentManager.UnRegisterNamedComponent( this );

					if ( false == this.initializing && !this.DesignMode )
						NamedComponentManager.RegisterNamedComponent( this );

					this.containingControl = value;
				}
			}
		}
        /// <summary>
        /// Determines whether the <see cref="ContainingControl"/> property should be persisted.
        /// </summary>
        /// <returns>True if the <see cref="ContainingControl"/> property should be persisted; otherwise, false.</returns>
        /// <seealso cref="ContainingControl"/>
        protected bool ShouldSerializeContainingControl()
		{
			return this.containingControl != null;
		}

			#endregion ContainingControl

		#endregion Public Properties

		#region Private Properties 
		/// <summary>
		/// Returns or creates the embeddable editor.
		/// </summary>
		private ControlContainerEditor ControlContainerEditor
		{
			get
			{
				// The inner editor is created lazily on first use, so every property wrapper can
				// reach it even before any value is set. It is never recreated afterwards.
				if ( this.editor == null )
					this.editor = new ControlContainerEditor();
				return this.editor;
			}
		}

		#endregion Private Properties
		#region Disposal

		/// <summary>
		/// Disposes of the object.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unregistration runs on every disposal, even if the component was never
				// registered.
				NamedComponentManager.UnRegisterNamedComponent(this);

				if (this.components != null)
				{
					this.components.Dispose();
				}

				// clear the references
				//
				if (null != this.license)
				{
					// The license is disposed and the reference is dropped, so the
					// licensed-component getter returns null after disposal.
					this.license.Dispose();
					this.license = null;
				}
			}

			base.Dispose(disposing);
		}

		#endregion // Disposal

		#region DesignerHost
		internal IDesignerHost DesignerHost
		{
			get
			{
				return this.GetService(typeof(IDesignerHost)) as IDesignerHost;
			}
		}
		#endregion //DesignerHost		
    
		#region Site
		/// <summary>
		/// The System.ComponentModel.ISite of the component.
		/// </summary>
		/// <value>Site</value>
		public override System.ComponentModel.ISite Site
		{
			get
			{
				return base.Site;
			}
			set
			{
				// Unregistration happens before the base site is cleared, while the component
				// still has its old site.
				if (value == null)
				{
					NamedComponentManager.UnRegisterNamedComponent(this);
				}

				base.Site = value;

				// Only at design time is the containing control found from the designer host.
				// Registration is held back while initializing, because EndInit registers then.
				if (value != null && value.DesignMode)
				{
					this.containingControl = this.GetContainingControl();
					if (false == this.initializing)
						NamedComponentManager.RegisterNamedComponent(this);
				}
			}
		}

		private ContainerControl GetContainingControl()
		{
			IDesignerHost dh = this.DesignerHost;
			if (dh != null)
			{
				// The first designer component is used as the containing control. If it is not a
				// ContainerControl, or there are no components, the result is null.
				if (dh.Container != null && dh.Container.Components.Count > 0)
				{
					//	if we are in multi-form inheritance designer, the first component is the base form.
					ContainerControl containerControl = dh.Container.Components[0] as ContainerControl;				
                    return containerControl;
				}
			}
			return null;
		}
		#endregion //Site

        #region About

        /// <summary>
        /// Displays the About dialog at design time.
        /// </summary>
        /// <returns>Always null.</returns>
        [DesignOnly(true)]
        [LocalizedDescription("LD_UltraScrollBar_P_About")]
        [LocalizedCategory("LC_Design")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), System.ComponentModel.ParenthesizePropertyName(true)]
        [Editor(typeof(AboutDialogEditor), typeof(UITypeEditor))]
        public object About { get { return null; } }

        #endregion //About

        #region IUltraLicensedComponent Members

        Infragistics.Shared.UltraLicense Infragistics.Shared.IUltraLicensedComponent.License
		{
			get
			{
				return this.license;
			}
		}

		#endregion

		#region ISupportInitialize Members

		void ISupportInitialize.BeginInit()
		{
			// While this flag is set, the Site and ContainingControl setters hold back
			// named-component registration until EndInit.
			this.initializing = true;
		}

		void ISupportInitialize.EndInit()
		{
			this.initializing = false;
			// EndInit always registers, so registering is done once after all properties are set,
			// whatever was put off during initialization.
			NamedComponentManager.RegisterNamedComponent(this);
		}

		#endregion

		#region IProvidesEmbeddableEditor Members

		EmbeddableEditorBase IProvidesEmbeddableEditor.Editor
		{
			get
			{
				// The grid gets the same lazily created editor that all the wrapper properties
				// change, so the settings made here apply to the cells.
				return this.ControlContainerEditor;
			}
		}

		#endregion

		#region INamedComponent Members
		private string name;
		private bool initializing;
        private ContainerControl containingControl;

        /// <summary>
		/// Gets or sets the Name of the object.
		/// </summary>
		[Browsable(false),
		EditorBrowsable( EditorBrowsableState.Never )]
		public string Name
		{
			get
			{
				// At design time an unset name is taken from the site name once and then kept. At
				// run time it stays whatever was assigned, which may be null.
				if(this.name == null && this.DesignMode  && this.Site != null && this.Site.Name != null)
					this.name = this.Site.Name;
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		Control INamedComponent.ContainingControl { get { return this.ContainingControl; } }
		#endregion

		#region InitializeComponent

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Only creates the components container that Dispose releases.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion InitializeComponent
	}
	internal class ControlContainerEditorHost : ContainerControl, IDisposable
	{
		private    ControlContainerEditor owningEditor;

		internal Control controlTabNext;
		internal Control controlTabPrevious;

		private bool inSimulateMouseDown;
		
		#region Constructor and Disposal
		
		public ControlContainerEditorHost( ControlContainerEditor owningEditor )
		{
			this.owningEditor = owningEditor;

			// The host must not be a tab stop itself. Tab order runs only through the hosted
			// control and the two sentinels.
			this.TabStop = false;
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			// Set once the control exists, so the Transparent BackColor the host reports is
			// allowed to be applied.
			this.SetStyle( ControlStyles.SupportsTransparentBackColor, true );

			// Sentinel controls bracket the hosted control in tab order: the next one has the
			// largest TabIndex so it is entered only after the last real child, and the previous
			// one has TabIndex 0 so it is entered when tabbing backwards past the first. Entering
			// either one is read as Tab or Shift+Tab leaving the cell.
			this.controlTabNext = new System.Windows.Forms.Control();
			this.controlTabNext.TabIndex = int.MaxValue;
			this.controlTabNext.Enter += new System.EventHandler(this.controlTab_Enter);
			this.Controls.Add( this.controlTabNext );

			this.controlTabPrevious = new System.Windows.Forms.Control();
			this.controlTabPrevious.TabIndex = 0;
			this.controlTabPrevious.Enter += new System.EventHandler(this.controlTab_Enter);
			this.Controls.Add( this.controlTabPrevious );
		}


		#endregion // Constructor and Disposal

		#region BackColor

		public override Color BackColor
		{
			get
			{
				// The host always reports a transparent background, so the cell behind the hosted
				// control shows through.
				return Color.Transparent;
			}
            set
            {
                throw new NotSupportedException();
            }
		}

		#endregion // BackColor

		#region OnLeave

		protected override void OnLeave( EventArgs e )
		{
			ControlContainerEditor editor = this.OwningEditor;

			// While the editor is itself leaving edit mode this is skipped, so the owner is not
			// told twice that the editor lost focus. With no element being edited there is no
			// owner to tell.
			if ( editor.IsExitingEditMode == false )
			{
				EmbeddableUIElementBase embeddableUIElement = this.OwningEditor.ElementBeingEdited;
				if ( embeddableUIElement != null )
					embeddableUIElement.Owner.OnLeaveEditor( editor  );
			}
		}
		#endregion //OnLeave
        
		#region OwningComboEditor

		public ControlContainerEditor OwningEditor
		{
			get
			{
				return this.owningEditor;
			}
		}
		#endregion // OwningEditor

		#region IsFullTrust

		/// <summary>
		/// The base host reports no full trust, so Tab handling falls to the sentinels' Enter
		/// events. The UI-permission subclass overrides this.
		/// </summary>
		internal virtual bool IsFullTrust
		{
			get
			{
				return false;
			}
		}

		#endregion // IsFullTrust

		#region Disposal
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (null != this.controlTabNext)
				{
					this.controlTabNext.Enter -= new EventHandler(this.controlTab_Enter);
					this.controlTabNext.Dispose();
				}

				if (null != this.controlTabNext)
				{
					this.controlTabPrevious.Enter -= new EventHandler(this.controlTab_Enter);
					this.controlTabPrevious.Dispose();
				}
			}

			base.Dispose( disposing );
		}
		#endregion //Disposal

		#region GetLowestLevelChildControl

		/// <summary>
		/// Goes down through visible children until no child is under the point. At each level the
		/// point is changed into that child's client coordinates and passed back through the ref
		/// argument. For example, point (10,10) on a parent whose child sits at (4,4) becomes (6,6)
		/// in the child.
		/// </summary>
		private static Control GetLowestLevelChildControl( Control parentControl, ref Point point )
		{
			Control childControl   = parentControl.GetChildAtPoint( point, GetChildAtPointSkip.Invisible );
			if ( childControl == null ) 
			{
				return parentControl;
			}

			Point tmp = parentControl.PointToScreen( point );
			point = childControl.PointToClient( tmp );
			
			return GetLowestLevelChildControl( childControl, ref point );
		}
		#endregion //GetLowestLevelChildControl

		#region RaiseEditorKeyDownEvent
		/// <summary>
		/// Builds KeyEventArgs for the key and raises it through the owning editor. The same
		/// instance is returned, so callers can read Handled after the handlers have run.
		/// </summary>
		internal KeyEventArgs RaiseEditorKeyDownEvent(Keys keyData)
		{
			KeyEventArgs e = EmbeddableTextBoxWithUIPermissions.CreateKeyEventArgs( keyData );
			this.OwningEditor.RaiseKeyDownEvent( e );
			return e;
		}
		#endregion //RaiseEditorKeyDownEvent

		#region SimulateLButtonDown
		internal void SimulateLButtonDown()
		{
			// To prevent recursive SimulateLButtonDown calls
			// 
			bool lastInSimulateMouseDown = this.inSimulateMouseDown;
			this.inSimulateMouseDown = true; 

			try
			{
				Control ctl = this.OwningEditor.EditingControl;
				if ( ctl == null )
				{
					return;
				}

				Control simulateCtl = ctl;

				// A click is replayed only while the left button is still down, so the control
				// sitting in the cell gets the press that started edit mode.
				if ( Control.MouseButtons == MouseButtons.Left )
				{
					Point simulatePoint = Control.MousePosition;

					// Support embedding by the drop-down
					//
					if (this.OwningEditor.ElementBeingEdited != null)
					{
						simulatePoint = simulateCtl.PointToClient(simulatePoint);
						simulateCtl = GetLowestLevelChildControl(simulateCtl, ref simulatePoint);
					}

					// The control is repainted before the message is sent so it has laid out its
					// children at their current positions.
					ctl.Update();

					long lParam = EmbeddableTextBoxWithUIPermissions.ConvertPointToLParam( simulatePoint );
					NativeWindowMethods.SendMessage(simulateCtl.Handle, WindowsMessages.WM_LBUTTONDOWN, IntPtr.Zero, (IntPtr)lParam );
				}
			}
			catch
			{
			}
			finally
			{
				// restore flag
				// 
				this.inSimulateMouseDown = lastInSimulateMouseDown;
			}
		}

		#endregion // SimulateLButtonDown

		#region controlTab_Enter

		private void controlTab_Enter(object sender, EventArgs e)
		{
			// Only the host without full trust turns sentinel focus into key events here. The
			// full-trust subclass handles the same case in ProcessDialogKey, so skipping it here
			// keeps the grid from getting Tab twice.
			if (!this.IsFullTrust)
			{
				if (sender == this.controlTabNext)
					this.RaiseEditorKeyDownEvent(Keys.Tab);
				else if (sender == this.controlTabPrevious)
					this.RaiseEditorKeyDownEvent(Keys.Shift | Keys.Tab);
			}
		}
		#endregion //controlTab_Enter

		#region IDisposable.Dispose

		/// <summary>
		/// Explicit IDisposable goes through Control.Dispose, which calls Dispose(true) and so
		/// releases the sentinel controls.
		/// </summary>
		void IDisposable.Dispose()
		{
			base.Dispose();
		}

		#endregion // IDisposable.Dispose

		#region SetBoundsCore

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			base.SetBoundsCore(x, y, width, height, specified);
		}

		#endregion SetBoundsCore
	}
	/// <summary>
	/// These demands require full window UI permission from callers and subclasses, because this
	/// host intercepts dialog keys directly.
	/// </summary>
	[System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.InheritanceDemand, Window=System.Security.Permissions.UIPermissionWindow.AllWindows)]
	[System.Security.Permissions.UIPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Window=System.Security.Permissions.UIPermissionWindow.AllWindows)]
	internal class ControlContainerEditorHostWithUIPermissions : ControlContainerEditorHost
	{
		public ControlContainerEditorHostWithUIPermissions(ControlContainerEditor owningEditor) : base(owningEditor)
		{
		}

		/// <summary>
		/// Reporting full trust turns off the sentinel Enter path, because ProcessDialogKey below
		/// handles Tab for this host.
		/// </summary>
		internal override bool IsFullTrust
		{
			get
			{
				return true;
			}
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			KeyEventArgs e;

			// This might be ESCAPE key.  Check before calling base.ProcessDialogKey, which could close the dropdown.
			//
			if (keyData == Keys.Escape)
			{
				e = this.RaiseEditorKeyDownEvent(keyData);
				if (e.Handled)
					return true;
			}

			if (base.ProcessDialogKey(keyData))
			{
				KeyEventArgs e2 = null;

				// Once the base has moved focus, landing on the trailing sentinel means focus left
				// the last real child going forward, so the grid is told Tab; the leading sentinel
				// means Shift+Tab. The cancel flag is cleared first so only a cancellation raised
				// by this key event is seen below.
				if (this.controlTabNext.Focused)
				{
					this.OwningEditor.wasOnBeforeExitModeCancelled = false;
					e2 = this.RaiseEditorKeyDownEvent(Keys.Tab);
				}
				else if (this.controlTabPrevious.Focused)
				{
					this.OwningEditor.wasOnBeforeExitModeCancelled = false;
					e2 = this.RaiseEditorKeyDownEvent(Keys.Shift | Keys.Tab);
				}

				// If the owner cancelled leaving edit mode during the Tab event, the key is
				// treated as handled so the cell stays in edit mode.
				if (e2 != null && this.OwningEditor.wasOnBeforeExitModeCancelled)
					e2.Handled = true;

				// An unhandled Tab lets the base run dialog-key processing a second time. A
				// handled or cancelled one pulls focus off a sentinel back to the editing control,
				// so the cell never keeps focus on an empty placeholder.
				if (e2 != null && e2.Handled == false)
					return base.ProcessDialogKey(keyData);
				else
				{
					if (this.controlTabNext.Focused || this.controlTabPrevious.Focused)
						this.OwningEditor.EditingControl.Focus();
					return true;
				}
			}
			else
			{
				// Keys the base does not consume as dialog keys still go to the editor's KeyDown,
				// and they count as processed only if a handler marks them handled.
				e = this.RaiseEditorKeyDownEvent(keyData);
				return e.Handled;
			}
		}
	}
}
