using System;
using System.Text;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Win.UIAutomation;

using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;

using System.Windows.Automation;
using System.Windows.Automation.Provider;

namespace Infragistics.Win.UltraWinToolbars
{
	internal class RibbonPinButtonTool : ButtonTool
	{
		#region Constructor

		public RibbonPinButtonTool( object owner ) : base( String.Empty ) 
		{ 
			this.owner = owner;
			// Registers this instance as its own root tool, since it is created directly rather
			// than through a tools collection.
			this.SharedProps.InternalSetRootTool( this );
		}

		// The owner is saved so it can be reached later.
		private object owner;

		#endregion //Constructor

		#region ActualOwner

		
			/// <summary>
			/// Stored untyped; the automation GetParent casts it to IProvideUIAutomation, so an
			/// owner must implement that interface.
			/// </summary>
			internal object ActualOwner { get { return this.owner; } }
		

		#endregion //ActualOwner	
    
		#region CalculateLogicalSizeOfToolInstance

		/// <summary>
		/// Calculates the logical size of the tool. This is in logical units and thus the height needs to rounded to the nearest row height.
		/// </summary>
		/// <returns></returns>
		protected internal override Size CalculateLogicalSizeOfToolInstance()
		{
			UltraToolbarsManager tBarMgr = this.ToolbarsManagerInControl;

			// Touch metrics use the manager's small touch image size; otherwise a fixed 22x22
			// logical size is used.
			if ( null != tBarMgr && tBarMgr.TouchMetricsEnabledResolved )
			{
				return tBarMgr.ImageSizeTouchSmall;
			}

			return new Size( 22, 22 );
		}

		#endregion //CalculateLogicalSizeOfToolInstance

		#region ResolveAppearancePhase
		/// <summary>
		/// Invoked during the resolution of the appearance at designated times.
		/// </summary>
		/// <param name="phaseInfo">Structure containing information related to the resolution of the appearance</param>
		/// <param name="appearance">The structure whose values should be modified.</param>
		/// <param name="requestedProps">The properties for which to resolve appearances.</param>
		protected override void ResolveAppearancePhase(ref ToolBase.ResolveAppearancePhaseInfo phaseInfo, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			Infragistics.Win.AppStyling.ResolutionOrderInfo order = phaseInfo.ResolutionOrder;
			// The image on the button depends on the ribbon state.
			if ( phaseInfo.Phase == Infragistics.Win.UltraWinToolbars.ToolBase.AppearanceResolutionPhase.Initial &&
				(requestedProps & Infragistics.Win.AppearancePropFlags.Image) == Infragistics.Win.AppearancePropFlags.Image)
			{
				Ribbon ribbon = this.ToolbarsManagerInControl == null ? null : this.ToolbarsManagerInControl.Ribbon;
				Image image = null;
				if ( ribbon != null )
				{
					// An open tab popup takes precedence and shows the pin image even if the
					// ribbon is minimized.
					if ( ribbon.IsTabPopupOpen )
						image = this.ToolbarsManagerInControl.Office2010RibbonPinButtonPinBitmap;
					else if ( ribbon.IsMinimized_Legacy )
						image = this.ToolbarsManagerInControl.Office2010RibbonPinButtonExpandBitmap;
					else
						image = this.ToolbarsManagerInControl.Office2010RibbonPinButtonCollapseBitmap;
				}
    	
				// With no ribbon, no image is set, and the flag stays requested so base resolution
				// can provide one.
				if ( image != null )
				{
					appearance.Image = image;
					requestedProps &= ~Infragistics.Win.AppearancePropFlags.Image;
				}
			}

			base.ResolveAppearancePhase(ref phaseInfo, ref appearance, ref requestedProps);
		}

		#endregion //ResolveAppearancePhase	
    
		#region OnToolClick

		/// <summary>
		/// Called when the tool is clicked.
		/// </summary>
		protected internal override void OnToolClick()
		{
			Ribbon ribbon = this.GetRibbon( );
			if (ribbon != null)
			{
				// Each click toggles the state; the caption and the image both reflect the new
				// value on the next resolution.
				ribbon.IsMinimized_Legacy = !ribbon.IsMinimized_Legacy;
			}
		}

		#endregion //OnToolClick	
    
		#region DefaultCaption
		/// <summary>
		/// This property returns the default caption of the pin.
		/// </summary>
		protected internal override string DefaultCaption
		{
			get
			{
				Ribbon ribbon = this.GetRibbon();
				if (ribbon != null)
				{
					if (ribbon.IsMinimized_Legacy)
					{
						return Shared.SR.GetString("RibbonPinButton_Expand_TooltipText");
					}
					return Shared.SR.GetString("RibbonPinButton_Minimize_TooltipText");
				}

				// Empty when the tool is not attached to a ribbon.
				return String.Empty;
			}
		}
		#endregion //DefaultCaption

		#region GetRibbon
		private Ribbon GetRibbon()
		{
			UltraToolbarsManager tBarMgr = this.ToolbarsManagerInControl;

			return tBarMgr == null ? null : tBarMgr.Ribbon;
		}
		#endregion //GetRibbon

		#region Automation
		#region CreateUIAutomationStub
		protected override ToolBase.ToolBaseUiaProviderStub CreateUIAutomationStub()
		{
			return new RibbonPinButtonToolUiaProviderStub( this );
		}
		#endregion //CreateUIAutomationStub

		internal class RibbonPinButtonToolUiaProviderStub : Infragistics.Win.UltraWinToolbars.ToolBase.ToolBaseUiaProviderStub, System.Windows.Automation.Provider.IToggleProvider
		{
			#region Constructor
			internal RibbonPinButtonToolUiaProviderStub( RibbonPinButtonTool tool ) : base( tool ) { }
			#endregion Constructor

			#region RibbonPinButtonTool
			private RibbonPinButtonTool RibbonPinButtonTool
			{
				get
				{
					return this.Tool as RibbonPinButtonTool;
				}
			}
			#endregion RibbonPinButtonTool

			#region Base Class Overrides
			#region CreateAutomationId

			/// <summary>
			/// Called to create an identifier string which is used in the AutomationProperties.AutomationId property.
			/// </summary>
			protected override string CreateAutomationId() { return "RibbonPinButton"; }

			#endregion //CreateAutomationId
			#region GetControlType
			public override ControlType GetControlType() { return ControlType.Button; }
			#endregion //GetControlType

			#region GetDefaultName

			/// <summary>
			/// Called to retrieve the default name for an element when the element does not have a <see cref="UIAutomationProvider"/> or
			/// when the name hasn't been overridden on the provider.
			/// </summary>
			/// <returns>A string containing the default name. May be null.</returns>
			protected internal override string GetDefaultName()
			{
				// A fixed name, unlike DefaultCaption, which changes with the minimized state.
				return "Minimize the Ribbon";
			}

			#endregion //GetDefaultName
			#region GetParent

			/// <summary>
			/// Called when the parent of this instance is requested.
			/// </summary>
			/// <returns>An IRawElementProviderFragment that represents the parent of this element or null.
			/// Calling this method on the root, UltraToolbarsManager element will return the desktop as the 
			/// parent automation provider which enables this element to be navigable with a screen reader 
			/// if it is the last child of the toolstrip.
			/// </returns>
			public override IRawElementProviderFragment GetParent( )
			{
				// The automation parent is the owner's provider rather than a toolbar, which
				// places this button under whatever created it.
				return ( (Infragistics.Win.UIAutomation.IProvideUIAutomation)this.RibbonPinButtonTool.ActualOwner ).UIAutomationProvider;
			}

			#endregion //GetParent

			#endregion //Base Class Overrides

			#region IToggleProvider.Toggle
			void System.Windows.Automation.Provider.IToggleProvider.Toggle( )
			{
				if ( this.Tool.ToolbarsManager == null)
					return;

				Ribbon ribbon = this.Tool.ToolbarsManager.Ribbon;
				// Same toggle as OnToolClick, reached through the automation toggle pattern.
				ribbon.IsMinimized_Legacy = !ribbon.IsMinimized_Legacy;
			}
			#endregion //IToggleProvider.Toggle

			#region IToggleProvider.ToggleState
			System.Windows.Automation.ToggleState System.Windows.Automation.Provider.IToggleProvider.ToggleState
			{
				get 
				{
					if ( this.Tool.ToolbarsManager == null)
						return ToggleState.Indeterminate;

					// On means minimized, so the reported state matches the value flipped by
					// Toggle.
					return this.Tool.ToolbarsManager.Ribbon.IsMinimized_Legacy
						? ToggleState.On
						: ToggleState.Off;
				}
			}
			#endregion //IToggleProvider.ToggleState
		}
		#endregion Automation

	}
}
