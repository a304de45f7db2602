using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Security.Permissions;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinToolTip
{
	/// <summary>
	/// Component which can be used to provide rich tooltips for controls through an extender property.
	/// </summary>
#pragma warning disable 1591

	[LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]    
	[ToolboxItemFilter("System.Windows.Forms", ToolboxItemFilterType.Allow)]	
	[DefaultProperty("DisplayStyle")]
	[ProvideProperty("UltraToolTip", typeof(Control))]
	[System.Drawing.ToolboxBitmap(typeof(UltraControlBase), "ToolboxBitmaps.CLR2.UltraToolTipManager.png")]
	[Designer("Infragistics.Shared.UltraComponentDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(IDesigner))]
	[UltraLicense("UltraToolTipManager")]
	[Infragistics.Shared.LocalizedDescriptionAttribute("LD_UltraToolTipManager")]
	public class UltraToolTipManager : 
		UltraStylableComponent,
		IExtenderProvider,
		IUltraLicensedComponent
	{
		internal const string AppStyling_DisplayStyle = "DisplayStyle";

		#region Member Variables

		// Private variables
		private UltraLicense		license					= null				;
		private System.ComponentModel.IContainer container					= null				;
		private Hashtable			extenderPropertyTable   = null				;
		private Hashtable			childControlTable		= null				;
		private ToolTip				tooltip					= null				;
		private int					autoPopDelay			= ToolTip.DEFAULT_AUTO_POP_DELAY;
		private Infragistics.Shared.SubObjectPropChangeEventHandler subObjectPropChangeHandler;
		private string				toolTipTitle			= string.Empty		;
		private AppearanceHolder	appearanceHolder		= null				;
		private AppearanceHolder	toolTipTitleAppearanceHolder = null			;
		private ToolTipImage		toolTipImage			= ToolTipImage.Default ;
		private int					initialDelay			= 500				;
		private ToolTipDisplayStyle displayStyle			= ToolTipDisplayStyle.Default;
		private ResolveToolTipAppearanceCallback appearanceResolutionCallback = null;
		private ResolveToolTipAppearanceCallback toolTipTitleAppearanceResolutionCallback = null;
		private bool				enabled					= true;
		private bool				hasToolTipDisplayed		= false;
		private System.Windows.Forms.Control containingControl = null;
		private ToolTipTextStyle toolTipTextStyle = ToolTipTextStyle.Default;
		private static Point		nullPoint				= new Point(int.MinValue, int.MinValue);
		private Point				lastShowPoint			= nullPoint;
		#endregion //Member Variables
	
		#region Constructor

		public UltraToolTipManager() : base() 
		{
			// get the license
			try
			{
				// A missing license file is swallowed, leaving license null. Dispose and the
				// License property both allow null.
				this.license = System.ComponentModel.LicenseManager.Validate
					(typeof(UltraToolTipManager), this) as UltraLicense;
			}
			catch (System.IO.FileNotFoundException)
			{
			}

			// Don't set any properties in the ctor since the defaults
			// are taken care of and it just slows the form initialization down.
			this.extenderPropertyTable = new Hashtable(5);
			
		}

		public UltraToolTipManager(System.ComponentModel.IContainer container) : this() 
		{
			this.container = container;

			if (this.container!=null)
				this.container.Add(this);
		}

		#endregion //Constructor

		#region Basic Resolution Properties

		/// <summary>
		/// Gets or sets the appearance object whose settings are used to format the ToolTipManager.
		/// </summary>
		/// <remarks>
		/// <p class="body">Individual UltraToolTip components can have their own Appearance settings which take precedence over the Appearance settings of the parent UltraToolTipManager if a particular property is set to a non-default value. To override the Manager's Appearance you can make calls to UltraToolTip.GetUltraToolTip and set that object's Appearance property to return the UltraToolTip object's Appearance.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolTip_P_Appearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase Appearance
		{
			get 
			{ 
				if (this.appearanceHolder == null)
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.appearanceHolder.Appearance; 
			}
			set 
			{ 
				// The assignment is skipped only when the same appearance is already held.
				// Creating the holder on the first set ensures its change events reach this
				// manager.
				if ( this.appearanceHolder == null ||
					 !this.appearanceHolder.HasAppearance ||
					 value		!= this.appearanceHolder.Appearance)
				{
					if (this.appearanceHolder == null)
					{
						this.appearanceHolder = new AppearanceHolder();
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					
					this.appearanceHolder.Appearance = value;
					this.NotifyPropChange( ToolTipPropertyIds.Appearance );
				}
				
			}
		}

		internal bool HasAppearance
		{
			get
			{
				return this.appearanceHolder != null && this.appearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Invoked by code generation to determine if the Appearance needs to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeAppearance()
		{
			// Both checks are needed: the holder may be null, or hold no appearance, and
			// ShouldSerialize is called only when one exists.
			return this.HasAppearance && this.appearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the Appearance property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance()
		{
			// Notifies only when an appearance actually existed, so resetting an untouched manager
			// raises no change.
			if (this.HasAppearance)
			{
				this.appearanceHolder.Reset();
				this.NotifyPropChange( ToolTipPropertyIds.Appearance );
			}
		}

		/// <summary>
		/// Gets/sets the time in milliseconds that the ToolTip will be visible when the mouse is stationary.
		/// </summary>
		/// <remarks>
		/// <p class="body">The AutoPopDelay property determines how long the ToolTip will be visible while the mouse pointer remains within the bounds of the control the ToolTip is assigned to until the ToolTip disappears even though the mouse pointer remains in the same position. A disappearing ToolTip can reappear in response to the same mouse pointer if the mouse pointer is then moved to a new location. If the control to which the ToolTip is assigned is deactivated the ToolTip is hidden even if it has not reached the end of its AutoPopDelay interval.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolTip_P_AutoPopDelay")]
		[LocalizedCategory("LC_Behavior")]
		public int AutoPopDelay
		{
			get {return this.autoPopDelay;}
			set
			{
				if (this.autoPopDelay != value)
				{
					this.autoPopDelay = value;
					this.NotifyPropChange( ToolTipPropertyIds.AutoPopDelay );
				}
			}
		}
		
		/// <summary>
		/// Invoked by code generation to determine if the AutoPopDelay needs to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeAutoPopDelay()
		{
			return this.autoPopDelay != ToolTip.DEFAULT_AUTO_POP_DELAY;
		}

		/// <summary>
		/// Resets the AutoPopDelay property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetAutoPopDelay()
		{
			this.AutoPopDelay = ToolTip.DEFAULT_AUTO_POP_DELAY;
		}

		/// <summary>
		/// Gets or sets the style used when displaying tool tips.
		/// </summary>
		[LocalizedDescription("LD_UltraToolTip_P_DisplayStyle")]
		[LocalizedCategory("LC_Appearance")]
		public ToolTipDisplayStyle DisplayStyle
		{
			get {return this.displayStyle; }
			set
			{
				if (this.displayStyle != value)
				{
					this.displayStyle = value;
					this.NotifyPropChange( ToolTipPropertyIds.DisplayStyle );
				}
			}
		}

		/// <summary>
		/// Returns the resolved display style after factoring in StyleManager values.
		/// </summary>
		/// <remarks>
		/// <p class="body">The DisplayStyle may not be the effective value due to a role and properties of that role that are in effect for the given situation. Use this property to access the value that reflects the current state of the component.</p>
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public ToolTipDisplayStyle DisplayStyleResolved
		{
			get
			{
				Infragistics.Win.AppStyling.ComponentRole role = this.ComponentRole;

				if ( null != role )
				{
					object roleDisplayStyle = role.GetProperty( AppStyling_DisplayStyle );

					// A value supplied by the application style role can override the DisplayStyle
					// property. Default is the unset value, and BalloonTip is passed as the
					// fallback when nothing resolves.
					return (ToolTipDisplayStyle)Infragistics.Win.AppStyling.StyleUtilities.CalculateResolvedValue( role, roleDisplayStyle, 
						this.DisplayStyle, ToolTipDisplayStyle.Default, ToolTipDisplayStyle.BalloonTip );
				}

				return this.DisplayStyle;
			}
		}
		
		/// <summary>
		/// Invoked by code generation to determine if the DisplayStyle needs to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeDisplayStyle()
		{
			return this.displayStyle != ToolTipDisplayStyle.Default;
		}

		/// <summary>
		/// Resets the DisplayStyle property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetDisplayStyle()
		{
			this.DisplayStyle = ToolTipDisplayStyle.Default;
		}

        /// <summary>
        /// Gets or sets a value which indicates if ToolTips are currently enabled.
        /// </summary>        
        [LocalizedDescription("LD_UltraToolTip_P_Enabled")]
        [LocalizedCategory("LC_Behavior")]
        public bool Enabled
		{
			get { return this.enabled; }
			set
			{
				if (this.enabled != value)
				{
					this.enabled = value;
					this.NotifyPropChange( ToolTipPropertyIds.Enabled );
				}
			}
		}
		
		/// <summary>
		/// Invoked by code generation to determine if the Enabled property needs to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeEnabled()
		{
			return this.enabled == false;
		}

		/// <summary>
		/// Resets the Enabled property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetEnabled()
		{
			this.Enabled = true;
		}

		/// <summary>
		/// Gets or sets the appearance object whose settings are used to format the ToolTipTitle.
		/// </summary>
		/// <remarks>
		/// <p class="body">Individual UltraToolTip components can have their own ToolTipTitleAppearance settings which take precedence over the ToolTipTitleAppearance settings of the parent UltraToolTipManager if a particular property is set to a non-default value. To override the Manager's ToolTipTitleAppearance you can make calls to UltraToolTip.GetUltraToolTip and set that object's ToolTipTitleAppearance property to return the UltraToolTip object's ToolTipTitleAppearance.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolTip_P_ToolTipTitleAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ToolTipTitleAppearance
		{
			get 
			{ 
				if (this.toolTipTitleAppearanceHolder == null)
				{
					this.toolTipTitleAppearanceHolder = new AppearanceHolder();
					this.toolTipTitleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				return this.toolTipTitleAppearanceHolder.Appearance; 
			}
			set 
			{ 
				if ( this.toolTipTitleAppearanceHolder == null ||
					!this.toolTipTitleAppearanceHolder.HasAppearance ||
					value		!= this.toolTipTitleAppearanceHolder.Appearance)
				{
					if (this.toolTipTitleAppearanceHolder == null)
					{
						this.toolTipTitleAppearanceHolder = new AppearanceHolder();
						this.toolTipTitleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}
					
					this.toolTipTitleAppearanceHolder.Appearance = value;
					this.NotifyPropChange( ToolTipPropertyIds.ToolTipTitleAppearance );
				}
				
			}
		}
		
		internal bool HasToolTipTitleAppearance
		{
			get
			{
				return this.toolTipTitleAppearanceHolder != null && this.toolTipTitleAppearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Invoked by code generation to determine if the ToolTipTitleAppearance needs to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeToolTipTitleAppearance()
		{
			return this.HasToolTipTitleAppearance && this.toolTipTitleAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Resets the ToolTipTitleAppearance property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetToolTipTitleAppearance()
		{
			if (this.HasToolTipTitleAppearance)
			{
				this.toolTipTitleAppearanceHolder.Reset();
				this.NotifyPropChange( ToolTipPropertyIds.ToolTipTitleAppearance );
			}
		}
		
		/// <summary>
		/// Gets or sets the image which will be displayed at the left hand edge of the ToolTip or next to the ToolTipTitle if one is provided.
		/// </summary>
		/// <remarks>
		/// <p class="body">In order to specify the image to be displayed for a ToolTip when the ToolTipTitle is not empty, assign the ToolTipImage property a value other than ToolTipImage.None.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolTip_P_ToolTipImage")]
		[LocalizedCategory("LC_Appearance")]
		public ToolTipImage ToolTipImage
		{
			get {return this.toolTipImage;}
			set 
			{
				if (this.toolTipImage != value)
				{
					this.toolTipImage = value;
					this.NotifyPropChange( ToolTipPropertyIds.ToolTipImage );
				}
			}
		}

		/// <summary>
		/// Invoked by code generation to determine if the ToolTipImage needs to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeToolTipImage()
		{
			return this.toolTipImage != ToolTipImage.Default;
		}

		/// <summary>
		/// Resets the ToolTipImage property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetToolTipImage()
		{
			this.ToolTipImage = ToolTipImage.Default;
		}

        /// <summary>
        /// Gets or sets the title displayed in the ToolTip.
        /// </summary>
        [EditorAttribute(typeof(Infragistics.Win.Design.MultiLineTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [LocalizedDescription("LD_UltraToolTip_P_ToolTipTitle")]
        [LocalizedCategory("LC_Appearance")]
        [Localizable(true)]
        public string ToolTipTitle
		{
			get {return this.toolTipTitle;}
			set 
			{
				if (this.toolTipTitle != value)
				{
					// Null is normalized to empty after the inequality check. Setting null while
					// the title is already empty still raises a change notification.
					if (value == null)
						value = string.Empty;

					this.toolTipTitle = value;
					this.NotifyPropChange( ToolTipPropertyIds.ToolTipTitle );
				}
			}
		}

		/// <summary>
		/// Invoked by code generation to determine if the ToolTipTitle needs to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeToolTipTitle()
		{
			return this.toolTipTitle != null && this.toolTipTitle.Length > 0;
		}

		/// <summary>
		/// Resets the ToolTipTitle property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetToolTipTitle()
		{
			this.ToolTipTitle = string.Empty;
		}

		/// <summary>
		/// Gets or sets the style used to resolve the text displayed in the ToolTip.
		/// </summary>
		[LocalizedDescription("LD_UltraToolTip_P_ToolTipTextStyle")]
		public ToolTipTextStyle ToolTipTextStyle
		{
			get { return this.toolTipTextStyle; }
			set
			{
				if (this.toolTipTextStyle == value)
					return;

				this.toolTipTextStyle = value;
				this.NotifyPropChange( ToolTipPropertyIds.ToolTipTextStyle );
			}
		}

		/// <summary>
		/// Invoked by code generation to determine if the ToolTipTextStyle needs to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeToolTipTextStyle()
		{
			return this.toolTipTextStyle != ToolTipTextStyle.Default;
		}

		/// <summary>
		/// Resets the ToolTipTextStyle property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetToolTipTextStyle()
		{
			this.ToolTipTextStyle = ToolTipTextStyle.Default;
		}

		/// <summary>
		/// Gets/sets the time that the mouse must remaing stationary within the bounds of the control the ToolTip is assigned to before the ToolTip becomes visible.
		/// </summary>
		/// <remarks>
		/// <p class="body">The amount of time that passes between the mouse entering the bounds of the control and the ToolTip actually being displayed is governed by the ToolTip's InitialDelay property. The delay is defined by a Timer object which is reset by the mouse moving back inside the control bounds after it has left before the tip becomes visible. If the display period of the ToolTip is initiated by a program call to ToolTip.Show() the InitialDelay property is not taken into account. The mouse must remain stationary over a control for the entire InitialDelay period for the ToolTip to become visible. If the mouse is moved the counter is reset and the ToolTip doesn't appear until the InitialDelay period has elapsed without any mouse movement. The ToolTip begins counting down its InitialDelay as soon as the ToolTip's Active property is True and the mouse enters the bounds of the control that the ToolTip is assigned to, even if there is no .NET event assigned. If the InitialDelay expires while the mouse pointer is still in the control bounds the ToolTip will remain visible until the mouse is move out of the control or the AutoPopDelay time expires.</p>
		/// </remarks>
		[LocalizedDescription("LD_UltraToolTip_P_InitialDelay")]
		[LocalizedCategory("LC_Behavior")]
		public int InitialDelay
		{
			get {return this.initialDelay;}
			set 
			{ 
				if (this.initialDelay != value)
				{
					this.initialDelay = value;
					this.NotifyPropChange( ToolTipPropertyIds.InitialDelay );
				}
			}
		}
		
		/// <summary>
		/// Invoked by code generation to determine if the InitialDelay needs to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeInitialDelay()
		{
			// 500 must stay in step with the field initializer and ResetInitialDelay, or the
			// designer will serialize or drop the wrong value.
			return this.initialDelay != 500;
		}

		/// <summary>
		/// Resets the InitialDelay property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetInitialDelay()
		{
			this.InitialDelay = 500;
		}

		/// <summary>
		/// Returns or sets the containing control
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DefaultValue(null)]
		public System.Windows.Forms.Control ContainingControl
		{
			get {return this.containingControl;}
			set
			{
				if (value != this.containingControl)
				{
					this.containingControl = value;
				}
			}
		}

		#endregion // Basic Resolution Properties

		#region IExtenderProvider Implementation

		/// <summary>
		/// Any Control can be extended, so the designer offers the UltraToolTip property on every
		/// control of the form.
		/// </summary>
		bool System.ComponentModel.IExtenderProvider.CanExtend(object extendee) 
		{
			if (extendee is Control)
				return true;

			return false;
		}

		#endregion //IExtenderProvider Implementation

		#region Base Class Overrides

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.extenderPropertyTable != null && this.extenderPropertyTable.Count > 0)
				{
					// The keys are copied before the loop, since SetUltraToolTip(null) removes
					// each entry from ExtenderPropertyTable during enumeration.
					object[] keys = new object[this.ExtenderPropertyTable.Count];
					this.ExtenderPropertyTable.Keys.CopyTo(keys, 0);

					foreach (Control control in keys)
						this.SetUltraToolTip(control, null);
				}

				// The tooltip is disposed after every control is unhooked. SetUltraToolTip may
				// already have disposed it when its owner was removed, and DisposeToolTip
				// tolerates null.
				this.DisposeToolTip();

				if (this.license != null)
				{
					this.license.Dispose();
					this.license = null;
				}
			}

			base.Dispose(disposing);
		}

		protected override void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			// Any property change may alter the tip's content or look. Clearing the flag and the
			// last point lets the next mouse move show the tip again with the new values.
			this.hasToolTipDisplayed = false;
			this.lastShowPoint = UltraToolTipManager.nullPoint;

			base.OnPropertyChanged(e);
		}

		protected override Infragistics.Win.AppStyling.ComponentRole CreateComponentRole()
		{
			return new ToolTipManagerComponentRole(this);
		}

		public override ISite Site
		{
			get { return base.Site; }
			set
			{
				base.Site = value;

				// The root designer component is captured only at design time. At run time the
				// ContainingControl set by generated code is used as the style role's
				// synchronizing object.
				if (value != null && value.DesignMode)
					this.containingControl = this.GetContainingControl();
			}
		}

		#endregion //Base Class Overrides

		#region Extender Properties

		#region GetToolTip

		/// <summary>
		/// Returns the current ToolTip extender property value for the specified object
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]  
		public UltraToolTipInfo GetUltraToolTip(Control control)
		{
			if (control == null)
				return null;
			
			if (((IExtenderProvider)this).CanExtend(control) == false)
				return null;
			
			// Lazy creation: the first get for a control hooks its events and stores an empty
			// info. Any extended control then has an entry, as ShowToolTipHelperHelper requires.
			UltraToolTipInfo info = this.ExtenderPropertyTable[control] as UltraToolTipInfo;
			if (info == null)
			{
				this.HookExtenderComponent(control);

				info = new UltraToolTipInfo();
				info.SubObjectPropChanged += this.SubObjectPropChangeHandler;

				this.ExtenderPropertyTable.Add( control, info );
			}

			return info;
		}
		#endregion // GetToolTip

		#region SetToolTip

		/// <summary>
		/// Sets the UltraToolTip extender property for the specified control.
		/// </summary>
		public void SetUltraToolTip(Control control, UltraToolTipInfo toolTipInfo)
		{
			if (((IExtenderProvider)this).CanExtend(control))
			{
				// Any existing info is detached first: its change handler, its hooks and its table
				// entry. A tooltip owned by the control is also disposed. Passing null therefore
				// fully clears the control. Passing new info re-adds it without a duplicate-key
				// failure.
				UltraToolTipInfo info = this.ExtenderPropertyTable[control] as UltraToolTipInfo;
				if (info != null)
				{
					info.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

					this.UnhookExtenderComponent(control);
					this.ExtenderPropertyTable.Remove(control);

					// Ensure that the Tooltip is disposed of if its owner is being removed
					this.DisposeToolTipIfOwned(control);
				}
					
				if (toolTipInfo != null)
				{
					toolTipInfo.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					
					this.HookExtenderComponent(control);
					this.ExtenderPropertyTable.Add( control, toolTipInfo );
				}	
			}
		}

		/// <summary>
		/// Invoked by code generation to determine if the UltraToolTip property needs to be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeUltraToolTip(Control control)
		{
			if (control == null)
				return false;
			
			UltraToolTipInfo info = this.ExtenderPropertyTable[control] as UltraToolTipInfo;
			if (info == null)
				return false;

			return info.ShouldSerialize( );
		}

		/// <summary>
		/// Resets the UltraToolTip property.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetUltraToolTip(Control control)
		{
			if (control == null)
				return;
			
			UltraToolTipInfo info = this.ExtenderPropertyTable[control] as UltraToolTipInfo;
			if (info == null)
				return;

			info.Reset();
		}

		#endregion // SetToolTip

		#region HookExtenderComponent

		private void UnhookExtenderComponent(Control control)
		{
			if (control != null)
			{
				control.MouseLeave -= new EventHandler(this.OnExtendedControlMouseLeave);
				control.MouseMove -= new MouseEventHandler(this.OnExtendedControlMouseMove);
				control.Disposed -= new EventHandler(this.OnExtendedControlDisposed);

				// Mirrors HookExtenderComponent. Handlers are removed by matching delegates, so
				// each hook must have exactly one matching unhook.
				if (IsEmbeddableTextBox(control) == false)
				{
					control.ControlAdded -= new ControlEventHandler(this.OnExtendedControlControlAdded);
					control.ControlRemoved -= new ControlEventHandler(this.OnExtendedControlControlRemoved);

                    // Enumerate a copy of the keys, since the original key collection
                    // is modified while the children are unhooked.
                    Control[] keys = new Control[this.ChildControlTable.Keys.Count];
                    this.ChildControlTable.Keys.CopyTo(keys, 0);

                    foreach (Control child in keys)
                    {
                        if (this.ChildControlTable[child] == control)
                        {
                            this.UnhookExtenderComponent(child);
                            ChildControlTable.Remove(child);
                        }
                    }
				}
			}
		}

		// this is hooking the passed in control, which is in the control collection of this._control.
		private void HookExtenderComponent(Control control)
		{
			if (control != null)
			{
				control.MouseLeave += new EventHandler(this.OnExtendedControlMouseLeave);
				control.MouseMove += new MouseEventHandler(this.OnExtendedControlMouseMove);
				control.Disposed += new EventHandler(this.OnExtendedControlDisposed);

				// Embedded text boxes never get child hooks of their own. This keeps
				// ChildControlTable one level deep: a text box always maps to a non-text-box
				// parent.
				if (IsEmbeddableTextBox(control) == false)
				{
					control.ControlAdded += new ControlEventHandler(this.OnExtendedControlControlAdded);
					control.ControlRemoved += new ControlEventHandler(this.OnExtendedControlControlRemoved);

					//Hook the EmbeddableTextBox children here
					foreach (Control child in control.Controls)
					{
						if (IsEmbeddableTextBox(child))
						{
							this.HookExtenderComponent(child);
						
							this.ChildControlTable.Add(child, control);
						}
					}
				}
			}
		}

		#endregion // HookExtenderComponent

		#region Event Handlers

		private void OnExtendedControlMouseMove(object sender, MouseEventArgs e)
		{
			Control control = sender as Control;

			// Embedded text boxes are tracked in ChildControlTable against their parent. The tip
			// info and lookup then use the parent control, since the parent is the key in
			// ExtenderPropertyTable.
			if (IsEmbeddableTextBox(control))
				control = ChildControlTable[control] as Control;

			// hasToolTipDisplayed is set once the tip has shown, or a drag has begun. Further
			// moves then do nothing until MouseLeave or a property change clears the flag. Without
			// it the tip would reappear after its AutoPopDelay expired while the mouse stayed over
			// the control.
			if (this.hasToolTipDisplayed == false)
			{
				if (this.tooltip == null || !this.tooltip.IsVisible)
				{
					// Showing is suppressed while a button is held or a dropdown is open. Setting
					// the flag keeps the tip hidden for the rest of the drag.
					if (e.Button != MouseButtons.None || DropDownManager.IsDroppedDown(control))
					{
						// If we're starting a drag operation, then hide the tooltip
						// and don't show the tooltip again until the mouse moves. 
						this.HideToolTip();
						this.hasToolTipDisplayed = true;
					}
					else
					{
						ShowToolTipHelper(false, control, false, UltraToolTipManager.nullPoint);
					}
				}
			}
		}

		private void OnExtendedControlMouseLeave(object sender, EventArgs e)
		{
 			this.HideToolTip();

			this.hasToolTipDisplayed = false;

            this.lastShowPoint = UltraToolTipManager.nullPoint;
		}

		/// <summary>
		/// A disposed text box is removed from the child table only. A disposed extended control
		/// clears its whole entry, which also unhooks its text box children.
		/// </summary>
		private void OnExtendedControlDisposed(object sender, EventArgs e)
		{
			Control control = sender as Control;

			if (IsEmbeddableTextBox(control))
			{
				this.UnhookExtenderComponent(control);
				ChildControlTable.Remove(control);
			}
			else
				this.SetUltraToolTip(control, null);
		}

		private void OnExtendedControlControlAdded(object sender, ControlEventArgs e)
		{
			if (IsEmbeddableTextBox(e.Control))
			{
				this.HookExtenderComponent(e.Control);
				// The sender is the parent that raised ControlAdded. It becomes the value used to
				// redirect mouse moves from the text box.
				ChildControlTable.Add(e.Control, sender);
			}
		}

		private void OnExtendedControlControlRemoved(object sender, ControlEventArgs e)
		{
			if (IsEmbeddableTextBox(e.Control))
			{
				this.UnhookExtenderComponent(e.Control);
				ChildControlTable.Remove(e.Control);
			}
		}

		#endregion //Event Handlers

        #region ShowToolTipHelper

		private void ShowToolTipHelper(bool calledByUser, Control control, bool excludeControlBounds, Point targetPoint)
		{
			Rectangle exclusionRect = excludeControlBounds ? control.RectangleToScreen(control.ClientRectangle) : Rectangle.Empty;

			ShowToolTipHelperHelper(calledByUser, control, exclusionRect, targetPoint);
		}

		private void ShowToolTipHelper(bool calledByUser, Control control, Rectangle exclusionRect, Point targetPoint)
		{
			ShowToolTipHelperHelper(calledByUser, control, exclusionRect, targetPoint);
		}

		/// <summary>
		/// Single path behind every ShowToolTip overload and the mouse-move handler. calledByUser
		/// true bypasses both Enabled flags and the InitialDelay; false keeps them.
		/// </summary>
		private void ShowToolTipHelperHelper(bool calledByUser, Control control, Rectangle exclusionRect, Point targetPoint)
		{
			if (this.DesignMode)
				return;

			if (control == null)
				throw new System.ArgumentNullException(SR.GetString("LE_ArgumentNullException_187"));
			
			// If called via the Show method then we want to show the tip
			// regardless of the Enabled property.
			//
			if (!calledByUser && !this.Enabled)
				return;

			// The control must already have an entry, added through GetUltraToolTip or
			// SetUltraToolTip. Otherwise an ArgumentException is thrown rather than a silent
			// return.
			UltraToolTipInfo toolTipInfo = this.ExtenderPropertyTable[control] as UltraToolTipInfo;

			if (toolTipInfo == null)
				throw new System.ArgumentException(SR.GetString("LE_ArgumentException_187"));
			
			// Enabled False blocks only automatic display. Enabled Default also requires non-empty
			// resolved text, checked below. Enabled True shows even with empty text.
			if (!calledByUser && toolTipInfo.Enabled == DefaultableBoolean.False)
				return;

			// If no Text is supplied, don't show the ToolTip
			// 
			if (toolTipInfo.Enabled == DefaultableBoolean.Default)
			{
                string tipText = this.GetResolvedToolTipText(toolTipInfo);
                if (tipText == null || tipText.Length == 0)
					return;
			}

			// The ToolTip is built for one control and one owning form. It is torn down here when
			// either changes, so that the null check below can recreate it for the new control.
			DisposeToolTipIfNeeded(control);
				
			if (this.tooltip == null)
			{
				this.tooltip = new ToolTip(control, ComponentRole);
				this.tooltip.Owner = GetOwningForm(control);

				this.tooltip.ToolTipDisplayed += new EventHandler(this.OnToolTipDisplayed);
			}

			// Send all the tooltip properties to the ToolTip component. 
			this.ResolveToolTipProperties(control);

			// If called via the Show method then we want to show the tip regardless 
			// of the InitialDelay.
			//
			if (calledByUser)
				this.tooltip.InitialDelay = 0;

			// nullPoint (int.MinValue, int.MinValue) marks "no point given", and the mouse
			// position is used in its place. Non-balloon tips are shifted by the native cursor
			// offset so that they do not sit under the pointer. A balloon's tail points at the
			// exact spot.
			if (targetPoint == UltraToolTipManager.nullPoint)
			{
				targetPoint = Control.MousePosition;

				if (!this.IsBalloon)
				{
					Point toolTipOffset = NativeWindowMethods.ToolTipOffset;
					targetPoint.Offset(toolTipOffset.X, toolTipOffset.Y);
				}
			}

			// A mouse-driven call at the same point as the last show does nothing. This stops
			// every MouseMove from re-showing the tip and resetting its timers. User calls always
			// re-show. OnPropertyChanged and MouseLeave reset lastShowPoint to nullPoint, so the
			// next move shows again.
			if (calledByUser || targetPoint != this.lastShowPoint)
			{
				this.HideToolTip();
				// The tip is hidden first so that Show restarts at the new point rather than
				// staying at the old position.
				this.tooltip.Show(targetPoint, 0, true, true, true, exclusionRect, true, true);
				this.lastShowPoint = targetPoint;
			}
		}

        #endregion //ShowToolTipHelper
		
		#region GetOwningForm
		/// <summary>
		/// Returns null when FindForm is refused. Callers must accept a tooltip without an owning
		/// form.
		/// </summary>
		internal static Form GetOwningForm(Control control)
		{
			// The FindForm method needs UI window permission to take any effect.
			// Unlike the Control.Mouse/KeyPosition properties it doesn't throw an exception if
			// we don't have permission
			UIPermission secPerm;
			Form owner;
			try
			{
				secPerm = new UIPermission(UIPermissionWindow.AllWindows);

				// Assert is made only where the platform allows it. Otherwise FindForm runs under
				// the caller's own permissions.
				if (Utilities.CanAssert)
					secPerm.Assert();

				owner = control.FindForm();
			}
			catch (System.Security.SecurityException)
			{
				owner = null;
			}
			return owner;
		}
		#endregion GetOwningForm

        #region DisposeToolTipIfNeeded

        private void DisposeToolTipIfNeeded(Control newOwner)
		{
			if (this.tooltip != null)
			{
				// If the new owner passed in is not the same as the existing owner,
				// or the owning form changed, we have to destroy the ToolTip,
				// because we can't change which control it's bound to.
				// 
				if (this.tooltip.OwningControl != newOwner ||
					(this.tooltip.Owner != null &&
					(this.tooltip.Owner.IsDisposed || this.tooltip.Owner != GetOwningForm(newOwner))))
				{
					this.DisposeToolTip();
				}
			}
		}

        #endregion //DisposeToolTipIfNeeded

        #region DisposeToolTipIfOwned
        
        // when disposing, dispose of the tooltip if the passed in control is its owner
        private void DisposeToolTipIfOwned(Control owner)
		{
			if (this.tooltip != null && this.tooltip.OwningControl == owner)
			{
				this.DisposeToolTip();
			}
		}

        #endregion //DisposeToolTipIfOwned

        #region DisposeToolTip

        private void DisposeToolTip()
		{
			if (this.tooltip != null)
            {
                // Hidden before Dispose so that a visible tip does not stay on screen while being
                // destroyed. The field is nulled so that the next show builds a fresh ToolTip.
                this.tooltip.Hide();
				this.tooltip.Dispose();
				this.tooltip = null;
            }
		}

        #endregion //DisposeToolTip

        #region GetContainingControl

        private Control GetContainingControl()
		{
			IDesignerHost ides = this.GetService(typeof(IDesignerHost)) as IDesignerHost;
			
			if (ides == null)
				return null;
			else
				return ides.RootComponent as Control;
		}

        #endregion //GetContainingControl

        #region IsToolTipVisible
        // This returns whether or not the tooltip is currently visible
		public bool IsToolTipVisible()
		{
			if (this.tooltip != null)
				return this.tooltip.IsVisible;
			
			return false;
		}

        /// <summary>
        /// Determines if a tooltip is currently displyed
        /// for the specified control
        /// </summary>
        /// <param name="owningControl">Control which is specified</param>
        /// <returns>True if the tool tip for the specified control is displayed, otherwise false</returns>
        public bool IsToolTipVisible(Control owningControl)
        {
            if (this.tooltip != null)
            {
                if (this.tooltip.OwningControl == owningControl)
                    return this.tooltip.IsVisible;
            }

            return false;
        }

        #endregion //IsToolTipVisible

		#endregion // Extender Properties

        #region ChildControlTable

        private Hashtable ExtenderPropertyTable
		{
			get { return this.extenderPropertyTable; }
		}

		/// <summary>
		/// Created lazily because most managers never see an embedded text box.
		/// </summary>
		private Hashtable ChildControlTable
		{
			get 
			{
				if (this.childControlTable == null)
					this.childControlTable = new Hashtable(6);

				return this.childControlTable; 
			}
		}

        #endregion //ChildControlTable

        #region IsBalloon

        internal bool IsBalloon
		{
			get { return this.DisplayStyleResolved == ToolTipDisplayStyle.BalloonTip; }
		}

        #endregion //IsBalloon

        #region AppearanceResolutionCallback

        internal ResolveToolTipAppearanceCallback AppearanceResolutionCallback
		{
			get
			{
				if (this.appearanceResolutionCallback == null)
					this.appearanceResolutionCallback = new ResolveToolTipAppearanceCallback(this.OnResolveToolTipAppearance);

				return this.appearanceResolutionCallback;
			}
		}

        #endregion //AppearanceResolutionCallback

        #region ToolTipTitleAppearanceResolutionCallback

        internal ResolveToolTipAppearanceCallback ToolTipTitleAppearanceResolutionCallback
		{
			get
			{
				if (this.toolTipTitleAppearanceResolutionCallback == null)
					this.toolTipTitleAppearanceResolutionCallback = new ResolveToolTipAppearanceCallback(this.OnResolveToolTipTitleAppearance);

				return this.toolTipTitleAppearanceResolutionCallback;
			}
		}

        #endregion //ToolTipTitleAppearanceResolutionCallback

        #region IsEmbaddedTextBox

        /// <summary>
        /// Only EmbeddableTextBox instances get redirect and child handling. Other nested controls
        /// receive no hooks from this manager.
        /// </summary>
        private static bool IsEmbeddableTextBox(Control control)
		{
			EmbeddableTextBox _etb = control as EmbeddableTextBox;

			if ( _etb != null )
				return true;

			return false;
		}

        #endregion //IsEmbaddedTextBox
        
        #region Public Methods

        #region ShowToolTip

        /// <summary>
		/// Shows the ToolTip for a control without requiring mouse input.
		/// </summary>
		/// <param name="control">Control for which the ToolTip is to be displayed.</param>
		public void ShowToolTip(Control control)
		{
			this.ShowToolTipHelper(true, control, false, UltraToolTipManager.nullPoint);
		}

        /// <summary>
		/// Shows the ToolTip for a control without requiring mouse input and specifying if the exclusion rectangle is the current control bounds.
		/// </summary>
		/// <param name="control">Control for which the ToolTip is to be displayed.</param>
		/// <param name="excludeControlBounds">Flag which indicates whether the current control bounds, expressed in screen coordinates, should be excluded from the area occupied by the ToolTip</param>
		/// <remarks>
		/// <p class="body">The exclusion rectangle passed into the ShowToolTip() method is the current control bounds, expressed in screen coordinates. This will prevent the ToolTip from being displayed in the current mouse position and the ToolTip will then be repositioned, if necessary, so that it remains visible entirely on the screen</p>
		/// </remarks>
		public void ShowToolTip(Control control, bool excludeControlBounds)
		{
			this.ShowToolTipHelper(true, control, excludeControlBounds, UltraToolTipManager.nullPoint);
		}

		/// <summary>
		/// Shows the ToolTip for a control without requiring mouse input and specifying if the exclusion rectangle is the current control bounds.
		/// </summary>
		/// <param name="control">Control for which the ToolTip is to be displayed.</param>
		/// <param name="excludeControlBounds">Flag which indicates whether the current control bounds, expressed in screen coordinates, should be excluded from the area occupied by the ToolTip</param>
		/// <param name="targetPoint">A Point, specified in screen coordinates, which identifies the point at which the ToolTip should be displayed</param>
		/// <remarks>
		/// <p class="body">The exclusion rectangle passed into the ShowToolTip() method is the current control bounds, expressed in screen coordinates. This will prevent the ToolTip from being displayed in the current mouse position and the ToolTip will then be repositioned, if necessary, so that it remains visible entirely on the screen</p>
		/// </remarks>
		public void ShowToolTip(Control control, bool excludeControlBounds, Point targetPoint)
		{
			ShowToolTipHelper(true, control, excludeControlBounds, targetPoint);
		}

		/// <summary>
		/// Shows the ToolTip for the specified control without requiring mouse input at the specified target point
		/// </summary>
		/// <param name="control">Control for which the ToolTip is to be displayed.</param>
		/// <param name="targetPoint">A Point, specified in screen coordinates, which identifies the point at which the ToolTip should be displayed</param>
		public void ShowToolTip(Control control, Point targetPoint)
		{
			ShowToolTipHelper(true, control, false, targetPoint);
		}

        /// <summary>
		/// Shows the ToolTip for a control without requiring mouse input, excluding a specific exclusion rectangle from the area occupied by the ToolTip.
		/// </summary>
		/// <param name="control">Control for which the ToolTip is to be displayed.</param>
		/// <param name="exclusionRect">A Rectangle which identifies an exclusion rectangle for the ToolTip to avoid obscuring</param>
		/// <param name="targetPoint">A Point, specified in screen coordinates, which identifies the point at which the ToolTip should be displayed</param>
		public void ShowToolTip(Control control, Rectangle exclusionRect, Point targetPoint)
		{
			ShowToolTipHelper(true, control, exclusionRect, targetPoint);
		}
		
		/// <summary>
		/// Shows the ToolTip for a control without requiring mouse input, excluding a specific exclusion rectangle from the area occupied by the ToolTip.
		/// </summary>
		/// <param name="control">Control for which the ToolTip is to be displayed.</param>
		/// <param name="exclusionRect">A Rectangle which identifies an exclusion rectangle for the ToolTip to avoid obscuring</param>
		public void ShowToolTip(Control control, Rectangle exclusionRect)
		{
			// Use the native nullPoint as a default value
			// 
			this.ShowToolTipHelper(true, control, exclusionRect, UltraToolTipManager.nullPoint);
		}
		#endregion ShowToolTip

		#region HideToolTip
		/// <summary>
		/// Hides any ToolTip which is currently displayed.
		/// </summary>
		public void HideToolTip()
		{
			if (this.tooltip != null)
				this.tooltip.Hide();
		}
		#endregion // HideToolTip
		#endregion //Public Methods

		#region SubObjectPropChangeHandler

		/// <summary>
		/// The SubObjectPropChangeHandler for the Object.
		/// </summary>
		protected Infragistics.Shared.SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			get
			{
				// Lazy init handler member
				if ( this.subObjectPropChangeHandler == null )
					this.subObjectPropChangeHandler = new Infragistics.Shared.SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);
				
				return this.subObjectPropChangeHandler;		
			}
		}
		/// <summary>
		/// Called when a sub object property has changed.
		/// </summary>
		/// <param name="propChange"> The prop change that caused this notification.</param>
		protected void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// The source is matched against each root appearance in turn, so that listeners
			// receive the specific property id. Per-control info changes are reported under
			// ToolTipInfo.
			if ( this.HasAppearance && propChange.Source == this.appearanceHolder.RootAppearance ) 
				this.NotifyPropChange( ToolTipPropertyIds.Appearance, propChange);
			else if (this.HasToolTipTitleAppearance && propChange.Source == this.toolTipTitleAppearanceHolder.RootAppearance) 
				this.NotifyPropChange( ToolTipPropertyIds.ToolTipTitleAppearance, propChange);
			else if (propChange.Source is UltraToolTipInfo)
				this.NotifyPropChange( ToolTipPropertyIds.ToolTipInfo, propChange);
		}

		#endregion //SubObjectPropChangeHandler

		#region Callback resolution methods

		/// <summary>
		/// The per-control info is merged before the manager's appearance. MergeData fills only
		/// properties still requested, so control-level settings win and the manager supplies the
		/// rest.
		/// </summary>
		private void OnResolveToolTipAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Control control)
		{
			// start with the tooltip info object
			//
			UltraToolTipInfo toolTipInfo = this.ExtenderPropertyTable[control] as UltraToolTipInfo;
			
			if (toolTipInfo != null && toolTipInfo.HasAppearance)
				toolTipInfo.Appearance.MergeData(ref appearance, ref requestedProps);

			// then use the tooltip manger
			//
			if (this.HasAppearance)
				this.Appearance.MergeData(ref appearance, ref requestedProps);
		}

		/// <summary>
		/// Title resolution order: control title appearance, then manager title appearance, then
		/// the general tip appearance for anything still unset.
		/// </summary>
		private void OnResolveToolTipTitleAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Control control)
		{
			// start with the tooltip info object
			//
			UltraToolTipInfo toolTipInfo = this.ExtenderPropertyTable[control] as UltraToolTipInfo;
			
			if (toolTipInfo != null && toolTipInfo.HasToolTipTitleAppearance)
				toolTipInfo.ToolTipTitleAppearance.MergeData(ref appearance, ref requestedProps);

			// then use the tooltip manger
			//
			if (this.HasToolTipTitleAppearance)
				this.ToolTipTitleAppearance.MergeData(ref appearance, ref requestedProps);

			// then continue on and use the normal Tip Appearance
			//
			this.OnResolveToolTipAppearance(ref appearance, ref requestedProps, control);
		}

		#endregion // End of Callback resolution methods

		#region ResolveToolTipProperties

		private void OnToolTipDisplayed(object sender, EventArgs e)
		{
			this.hasToolTipDisplayed = true;
		}

		private void ResolveToolTipProperties(Control control)
		{
			if (this.tooltip == null)
				return;

			UltraToolTipInfo toolTipInfo = this.ExtenderPropertyTable[control] as UltraToolTipInfo;

			// The style is set before the text because the text is resolved with the style just
			// stored.
			tooltip.ToolTipTextStyle = this.GetResolvedToolTipTextStyle(toolTipInfo);
			tooltip.ToolTipText = GetResolvedToolTipText(toolTipInfo, tooltip.ToolTipTextStyle);

			tooltip.ToolTipImage = this.GetResolvedToolTipImage(toolTipInfo);
			tooltip.ToolTipTitle = this.GetResolvedToolTipTitle(toolTipInfo);

			tooltip.AppearanceResolutionCallback = this.AppearanceResolutionCallback;

			tooltip.ToolTipTitleAppearanceResolutionCallback = this.ToolTipTitleAppearanceResolutionCallback;
			
			tooltip.AutoPopDelay = this.AutoPopDelay;
			tooltip.InitialDelay = this.InitialDelay;
			tooltip.DisplayStyle = this.DisplayStyleResolved;
		}

		/// <summary>
		/// Default on the control defers to the manager's image. A null info behaves as Default.
		/// </summary>
		private ToolTipImage GetResolvedToolTipImage(UltraToolTipInfo toolTipInfo)
		{
			ToolTipImage toolTipImage = ToolTipImage.Default;

			if (toolTipInfo != null)
				toolTipImage = toolTipInfo.ToolTipImage;

			if (toolTipImage == ToolTipImage.Default)
				toolTipImage = this.ToolTipImage;

			return toolTipImage;
		}

		private string GetResolvedToolTipText( UltraToolTipInfo toolTipInfo )
		{
			ToolTipTextStyle tipTextStyleResolved = this.GetResolvedToolTipTextStyle(toolTipInfo);

			return GetResolvedToolTipText(toolTipInfo, tipTextStyleResolved);
		}

		/// <summary>
		/// Receives an already resolved style, Raw or Formatted. Default reaching here is treated
		/// as an invalid state and yields null.
		/// </summary>
		private static string GetResolvedToolTipText(UltraToolTipInfo toolTipInfo, ToolTipTextStyle toolTipTextStyleResolved)
		{
			switch (toolTipTextStyleResolved)
			{
				case ToolTipTextStyle.Raw:
					return toolTipInfo.ToolTipText;

				case ToolTipTextStyle.Formatted:
					return toolTipInfo.ToolTipTextFormatted;

				default:
					Debug.Fail("Invalid Tip Text Style");
					return null;
			}
		}

		/// <summary>
		/// Resolution order is the info's style, then the manager's style. If both are Default,
		/// Formatted is chosen when formatted text exists, otherwise Raw. The result is never
		/// Default. toolTipInfo must be non-null here because it is dereferenced without a check.
		/// </summary>
		private ToolTipTextStyle GetResolvedToolTipTextStyle(UltraToolTipInfo toolTipInfo)
		{
			ToolTipTextStyle tipTextStyleResolved = toolTipInfo.ToolTipTextStyle;

			if (tipTextStyleResolved == ToolTipTextStyle.Default)
			{
				tipTextStyleResolved = this.ToolTipTextStyle;

				if (tipTextStyleResolved == ToolTipTextStyle.Default)
				{
					if (toolTipInfo.ToolTipTextFormatted != null && toolTipInfo.ToolTipTextFormatted.Length > 0)
						tipTextStyleResolved = ToolTipTextStyle.Formatted;
					else
						tipTextStyleResolved = ToolTipTextStyle.Raw;
				}
			}

			return tipTextStyleResolved;
		}

		/// <summary>
		/// A null title on the control falls back to the manager title. An empty string on the
		/// control is kept and does not fall back.
		/// </summary>
		private string GetResolvedToolTipTitle(UltraToolTipInfo toolTipInfo)
		{
			string toolTipTitle = null;

			if (toolTipInfo != null)
				toolTipTitle = toolTipInfo.ToolTipTitle;

			if (toolTipTitle == null)
				toolTipTitle = this.toolTipTitle;

			return toolTipTitle;
		}

		#endregion //ResolvePropertyValues

		#region About

		/// <summary>
		/// Displays the About dialog at design time.
		/// </summary>
		[DesignOnly(true)]
		[LocalizedDescription("LD_UltraScrollBar_P_About")]
		[LocalizedCategory("LC_Design")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[ParenthesizePropertyName(true)]
		[Editor(typeof(Infragistics.Shared.AboutDialogEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public object About
		{
			get { return null; }
		}

		#endregion //About

		#region IUltraLicense Interface Implementation

		UltraLicense IUltraLicensedComponent.License
		{
			get
			{
				return license;
			}
		}

		#endregion IUltraLicense Interface Implementation

        #region ToolTipManagerComponentRole Class

        #region ToolTipManagerComponentRole

        private class ToolTipManagerComponentRole : Infragistics.Win.AppStyling.ComponentRole
        {
            #region Constructor

            internal ToolTipManagerComponentRole(UltraToolTipManager tooltipManager)
                : base(tooltipManager, "UltraToolTipManager")
            {
            }
            #endregion //Constructor

            #region Base Class Overrides

            /// <summary>
            /// Left empty because the manager draws nothing itself. The tooltip picks up styles
            /// through ComponentRole when it is created or its properties are resolved.
            /// </summary>
            protected override void OnStyleChanged()
            {
                // do nothing since the component has no UIElements
            }
            #endregion //Base Class Overrides

            #region TooltipManager

            internal UltraToolTipManager TooltipManager
            {
                get { return (UltraToolTipManager)this.Component ; }
            }
            #endregion //TooltipManager

            #region SynchronizingObject

            protected override ISynchronizeInvoke SynchronizingObject
            {
                // Style notifications are marshalled through the containing control. This is null
                // until it is set by the designer or by code.
                get { return this.TooltipManager.ContainingControl; }
            }
            #endregion //SynchronizingObject
        }
        #endregion //ToolTipManagerComponentRole
        #endregion //ToolTipManagerComponentRole Class
    }

#pragma warning restore 1591
}
