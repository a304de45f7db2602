using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Shared;
using System.Drawing.Design;
using System.Drawing;
using System.ComponentModel.Design;
using System;
using System.Security.Policy;
using System.Security.Permissions;

namespace Infragistics.Win.Touch
{
	/// <summary>
	/// Provides sizing metrics for touch mode in other Infragistics controls.
	/// </summary>
	/// <remarks>
	/// <p class="body">This component may either be paired with a single <see ref="IContainer"/> or an Infragistics <see ref="ContainerControl"/>. With this component added, other Infragistics controls will enlarge all appropriate elements to a size that can be used for touch targeting or for finger gestures.</p>
	/// <p class="body">The initial step in using the UltraTouchProvider is to add it to the form and give it a ContainingControl. This may be done through the property grid or programmatically. You'd do it programmatically, as in the example below:</p>
	/// <p class="body">
	/// <code>
	/// Public Sub New()
	///		' This call is required by the Windows Form Designer.
	///		InitializeComponent()
	///
	///		Me.UltraTouchProvider1.ContainingControl = Me
	///	End Sub
	///	</code>
	/// </p>
	/// <p class="body">
	/// <code>
	/// public Form1()
	/// {
	///		//
	///		// Required for Windows Form Designer support
	///		//
	///		InitializeComponent();
	///
	///		this.ultraTouchProvider1.ContainingControl = this;
	/// }
	/// </code>
	/// </p>
	/// </remarks>
	[System.ComponentModel.LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
	[UltraLicenseAttribute("UltraTouchProvider")]
	[System.ComponentModel.ToolboxItemFilter("System.Windows.Forms")]
	[System.Drawing.ToolboxBitmap(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraTouchProvider.png")]
	[System.ComponentModel.Designer("Infragistics.Win.Touch.Design.UltraTouchProviderDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	[LocalizedDescription("LD_UltraTouchProvider")]
	public class UltraTouchProvider : UltraComponentBase, IUltraLicensedComponent, ITouchProvider, IImageListProvider, System.ComponentModel.ISupportInitialize
	{
		private Infragistics.Shared.UltraLicense license;

		/// <summary>
		/// Initializes a new instance of <see cref="UltraTouchProvider"/> class.
		/// </summary>
		public UltraTouchProvider()
			: base()
		{
			try
			{
				this.license = LicenseManager.Validate(typeof(UltraTouchProvider), this) as UltraLicense;
			}
			catch (System.IO.FileNotFoundException)
			{
			}
		}

		/// <summary>
		/// Initializes a new instance of <see cref="UltraTouchProvider"/> class.
		/// </summary>
		public UltraTouchProvider(System.ComponentModel.IContainer container)
			: this()
		{
			if (container != null)
			{
				container.Add(this);
			}
		}


		#region About
		/// <summary>
		/// Displays the info about
		/// </summary>
		[DesignOnly(true)]
		[LocalizedDescription("LD_UltraTouchProvider_P_About")]
		[LocalizedCategory("LC_Design")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ParenthesizePropertyName(true)]
		[System.ComponentModel.Editor(typeof(AboutDialogEditor), typeof(UITypeEditor))]
		public object About
		{
			get
			{
				return null;
			}
		}
		#endregion //About

		#region IUltraLicensedComponent Members
		UltraLicense IUltraLicensedComponent.License
		{
			get
			{
				return this.license;
			}
		}
		#endregion

		#region Instance Variables
		private ContainerControl containingControl;
		private bool enabled = true;

		private bool initializing;
		private SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		#endregion //Instance Variables

		#region Dispose
		/// <summary>
		///   Releases the unmanaged resources used by the <see cref="T:Infragistics.Win.Touch.UltraTouchProvider"/> object and
		///   optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		///   <b>True</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// Removes both the containing control's and the component container's registrations so
			// that no lookup returns a disposed provider.
			if (disposing)
			{
				// unregister ourselves
				if (this.containingControl != null)
					TouchProviderManager.UnRegisterTouchProvider(this.containingControl);

				if (this.Container != null)
					TouchProviderManager.UnRegisterTouchProvider(this.Container);
			}

			base.Dispose(disposing);
		}
		#endregion //Dispose

		#region Events
		/// <summary>
		/// Overridden. Sets the site for this control.
		/// </summary>
		public override ISite Site
		{
			get
			{
				return base.Site;
			}
			set
			{
				// We need to unregister the current one before registering a new one.
				//
				if (value == null)
				{
					if (this.ContainingControl != null)
						TouchProviderManager.UnRegisterTouchProvider(this.containingControl);

					if (this.Container != null)
						TouchProviderManager.UnRegisterTouchProvider(this.Container);
				}

				base.Site = value;

				// Only at design time: the provider checks that it is unique and picks the
				// designer root as its containing control.
				if (value != null && value.DesignMode)
				{
					// make sure there is only one instance of the touch provider on the form.
					this.EnsureOnlyOneInstance();
					this.containingControl = this.GetContainingControl();

					// We don't need to re-register ourselves if we are being initialized.
					if (this.Initialized && null != this.ContainingControl)
						TouchProviderManager.RegisterTouchProvider(this, this.ContainingControl);
				}
			}
		}
		#endregion //Events

		#region OnPropertyChanged

		/// <summary>
		/// <see cref="UltraComponentBase.OnPropertyChanged"/>
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			Enum propId = e.ChangeInfo.PropId;

			if (propId == null || !(propId is TouchProviderPropertyIds))
				return;

			TouchProviderPropertyIds id = (TouchProviderPropertyIds)propId;
			switch (id)
			{
				case TouchProviderPropertyIds.Enabled:
					// Turning Enabled on or off re-registers nothing; it only makes controls
					// re-query TouchMetricsEnabled.
					if (null != this.ContainingControl)
						TouchProviderManager.DirtyUltraControlElementsInContainer(this.ContainingControl, true);

					// We need to make sure that we call DirtyUltraControlElementsInContainer
					// for all components in the container as well.
					//
					if (null != this.Container)
						TouchProviderManager.DirtyUltraControlElementsInContainer(this.Container, true);

					break;
				default: break;
			}
		}

		#endregion //OnPropertyChanged

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a sub-object of this component has a property that has changed and the object wants to notifies its listeners.
		/// </summary>
		/// <param name="propChangeInfo">Information about the property that was changed.</param>
		protected void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
		}

		/// <summary>
		/// Returns an event handler delegate that can be called when a sub-object notified its listeners about a property that has changed.
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				if (this.subObjectPropChangeHandler == null)
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

				return this.subObjectPropChangeHandler;
			}
		}

		#endregion // OnSubObjectPropChanged

		#region Public Properties

		#region Enabled
		/// <summary>
		/// Determines whether or not the UltraTouchProvider will supply touch metrics to the controls in the container.
		/// </summary>
		[LocalizedDescription("LD_EditorButtonBase_P_Enabled")]
		[LocalizedCategory("LC_Behavior")]
		public bool Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				if (this.enabled == value)
					return;

				this.enabled = value;
				this.NotifyPropChange(TouchProviderPropertyIds.Enabled);
			}
		}

		/// <summary>
		/// Returns whether a property has been modified
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeEnabled()
		{
			// Only the non-default value false is serialized.
			return false == this.enabled;
		}
		/// <summary>
		/// Resets this instance.
		/// </summary>
		/// <remarks>
		/// <p class="body">Calling this method resets the Enabled property to its default value of true.</p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetEnabled()
		{
			this.Enabled = true;
		}
		#endregion //Enabled

		#region ContainingControl
		/// <summary>
		/// Provides access to the <see cref="Control"/> which the UltraTouchProvider is responsible for many of the Ultra* controls on.
		/// </summary>
		/// <remarks>
		/// <p class="body">This property allows access to the containing <see cref="Control"/> that the UltraTouchProvider is responsible for which many of the Ultra* controls are on.  The UltraTouchProvider will set the metrics to a touch-worthy size by the containing control.  Controls on other forms are not affected.</p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public ContainerControl ContainingControl
		{
			get
			{
				return this.containingControl;
			}
			set
			{
				if (value != this.containingControl)
				{
					// unregister the container control if assigned
					//
					if (null != this.containingControl)
						Infragistics.Win.Touch.TouchProviderManager.UnRegisterTouchProvider(this.containingControl);

					// We need to Unregister the previously set container.
					//
					if (null != this.Container)
						TouchProviderManager.UnRegisterTouchProvider(this.Container);

					// No registration is made during initialization (EndInit does it) or at design
					// time; the field is still stored so that EndInit and Dispose see it.
					if (false == this.initializing && false == this.DesignMode && null != value)
					{
						TouchProviderManager.RegisterTouchProvider(this, value);
					}

					this.containingControl = value;					
				}
			}
		}

		/// <summary> 
		/// Used by the designer serializer to determine if the ContainingControl property should be persisted.
		/// </summary>
		/// <returns></returns>
		protected bool ShouldSerializeContainingControl()
		{
			return null != this.containingControl;
		}
		#endregion //ContainingControl
		
		#region DesignerHost
		internal IDesignerHost DesignerHost
		{			
			get
			{
				return this.GetService(typeof(IDesignerHost)) as IDesignerHost;					
			}
		}
		#endregion //DesignerHost

		#region Initialized
		private bool Initialized
		{
			get
			{
				return false == this.initializing;
			}
		}
		#endregion //Initialized

		#endregion // Public Properties

		#region Private Methods

		#region EnsureOnlyOneInstance
		private void EnsureOnlyOneInstance()
		{
			// if we are not on a form (no Site/DesignerHost/Container), then just return
			IDesignerHost designerHost = this.DesignerHost;
			if (null == designerHost)
			{
				return;
			}

			if (null == designerHost.Container)
			{
				return;
			}

			System.Collections.IEnumerator enumCmpts = designerHost.Container.Components.GetEnumerator();
			while (enumCmpts.MoveNext())
			{
				object cmpt = enumCmpts.Current;

				if (cmpt is UltraTouchProvider &&
					cmpt != this)
				{
					throw new NotSupportedException(UltraTouchProviderLocalizer.GetString(null, "UltraTouchProvider_LE_Exception_2"));
				}
			}
		}
		#endregion //EnsureOnlyOneInstance

		#region GetContainingControl
		private ContainerControl GetContainingControl()
		{
			IDesignerHost designerHost = this.DesignerHost;
			if (null != designerHost &&
				null != designerHost.Container && 
				designerHost.Container.Components.Count > 0
				)
			{
				// Component 0 of the designer container is taken to be the root form; if it is not
				// a ContainerControl, the result is null.
				return designerHost.Container.Components[0] as ContainerControl;				
			}

			return null;
		}
		#endregion //GetContainingControl

		#endregion

		#region ITouchProvider Members

		bool ITouchProvider.TouchMetricsEnabled
		{
			get { return this.Enabled; }
		}

		#endregion

		#region IImageListProvider Members

		ImageList IImageListProvider.ImageList
		{
			get { return null; }
		}

		#endregion

		#region ISupportInitialize Members

		void System.ComponentModel.ISupportInitialize.BeginInit()
		{
			this.initializing = true;
		}

		void System.ComponentModel.ISupportInitialize.EndInit()
		{
			// Registration runs once the designer-generated property sets have finished, whatever
			// order they came in.
			this.initializing = false;

			if (null != this.ContainingControl)
				TouchProviderManager.RegisterTouchProvider(this, this.ContainingControl);
		}

		#endregion


	}
}
