using System;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;
using Infragistics.Win.AppStyling.Definitions;
using System.ComponentModel.Design.Serialization;

namespace Infragistics.Win.AppStyling.Runtime
{
	#region ComponentStyleSettings	

	/// <summary>
	/// Settings that control the general look and behavior of the component as a whole.
	/// </summary>
	public class ComponentStyleSettings : CustomPropertyOwnerSettingsBase
	{
		#region Private Members

		private ComponentStyleInfo info;

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Keeps its own typed reference to the info for the component-level properties; the base
		/// receives the same instance for custom properties.
		/// </summary>
		internal ComponentStyleSettings(StyleSetSettings owner, string name, ComponentStyleInfo info)
			: base(owner, name, info)
		{
			this.info = info;
		}

		#endregion //Constructor 

		#region Base Class Overrides

		/// <summary>
		/// Hides the listed properties when the style manager reports them unsupported for this
		/// component key; all others are always shown.
		/// </summary>
		internal override bool ShouldIncludeProperty( PropertyDescriptor propertyDescriptor, Attribute[] attributes )
		{
			string name = propertyDescriptor.Name;
			if ( name == "HeaderStyle" || name == "ButtonStyle" || name == "ViewStyle" || name == "ResolutionOrder"
				|| name == "UseFlatMode" || name == "UseOsThemes" )
			{
				// Relies on each listed property name matching a SupportedComponentProperties
				// member, compared without regard to case.
				SupportedComponentProperties sp = (SupportedComponentProperties)Enum.Parse( typeof( SupportedComponentProperties ), propertyDescriptor.Name, true );
				return StyleManager.IsPropertySupported( Key, sp );
			}
			
			return true;
		}

		#endregion // Base Class Overrides 

		#region Public Methods & Properties	


		/// <summary>
		/// Gets/sets the UIElement ButtonStyle used when drawing buttons in controls.		
		/// </summary> 
		[DefaultValue( UIElementButtonStyle.Default )]
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_ComoponentStyleSettings_P_ButtonStyle" )]
		public UIElementButtonStyle ButtonStyle
		{
			get
			{
				return info.ButtonStyle;
			}

			set
			{
				this.info.ButtonStyle = value;
			}
		}


		/// <summary>
		/// Gets/sets the HeaderStyle used when drawing headers in controls.		
		/// </summary> 
		[DefaultValue( HeaderStyle.Default )]
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_ComponentStyleSettings_P_HeaderStyle" )]
		public HeaderStyle HeaderStyle
		{
			get
			{
				return info.HeaderStyle;
			}

			set
			{
				this.info.HeaderStyle = value;
			}
		}


		/// <summary>
		/// Determines the precedence of this StyleSetSettings or its StyleLibrary when resolving settings.
		/// </summary>
		[ DefaultValue( ResolutionOrder.Default ) ]
		[LocalizedCategory( "LC_Behavior" )]
		[LocalizedDescription( "LD_ComponentStyleSettings_P_ResolutionOrder" )]
		public ResolutionOrder ResolutionOrder
		{
			get
			{
				return info.ResolutionOrder;
			}

			set
			{
				this.info.ResolutionOrder = value;
			}
		}


		/// <summary>
		/// Gets/sets the ViewStyle used when drawing ui elements..		
		/// </summary> 
		[DefaultValue( ViewStyle.Default )]
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_ComponentStyleSettings_P_ViewStyle" )]
		public ViewStyle ViewStyle
		{
			get
			{
				return info.ViewStyle;
			}

			set
			{
				this.info.ViewStyle = value;
			}
		}


		/// <summary>
		/// Gets/sets the UseFlatMode to be used for controls.		
		/// </summary> 
		[DefaultValue( DefaultableBoolean.Default )]
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_ComponentStyleSettings_P_UseFlatMode" )]
		public DefaultableBoolean UseFlatMode
		{
			get
			{
				return info.UseFlatMode;
			}

			set
			{
				this.info.UseFlatMode = value;
			}
		}


		/// <summary>
		/// Gets/sets the UseOsThemes to be used for controls.		
		/// </summary> 
		[DefaultValue( DefaultableBoolean.Default )]
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_ComponentStyleSettings_P_UseOsThemes" )]
		public DefaultableBoolean UseOsThemes
		{
			get
			{
				return info.UseOsThemes;
			}

			set
			{
				this.info.UseOsThemes = value;
			}
		}


		/// <summary>
		/// Gets/sets the glyphs used to draw check box states.
		/// </summary>
		[ DefaultValue( null ) ]
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_ComponentStyleSettings_P_CheckBoxGlyphInfo" )]
		[Editor( "Infragistics.Win.SupportDialogs.Glyphs.Design.CheckBoxGlyphInfoUITypeEditor, Infragistics4.Win.SupportDialogs.v19.1, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( UITypeEditor ) )]
		public GlyphInfoBase CheckBoxGlyphInfo
		{
			get
			{
				return info.CheckBoxGlyphInfo;
			}

			set
			{
				this.info.CheckBoxGlyphInfo = value;
			}
		}


		/// <summary>
		/// Gets/sets the glyphs used to draw radio button states.
		/// </summary>
		[ DefaultValue( null ) ]
		[LocalizedCategory( "LC_Appearance" )]
		[LocalizedDescription( "LD_ComponentStyleSettings_P_RadioButtonGlyphInfo" )]
		[Editor( "Infragistics.Win.SupportDialogs.Glyphs.Design.RadioButtonGlyphInfoUITypeEditor, Infragistics4.Win.SupportDialogs.v19.1, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof( UITypeEditor ) )]
		public GlyphInfoBase RadioButtonGlyphInfo
		{
			get
			{
				return info.RadioButtonGlyphInfo;
			}

			set
			{
				this.info.RadioButtonGlyphInfo = value;
			}
		}


		#endregion // Public Methods & Properties

		#region Base Class Overrides
       
		#region GetPropertiesDefinitions

		internal override Infragistics.Win.AppStyling.Definitions.AppStyleProperty[] GetPropertiesDefinitions()
		{
			return StyleManager.GetComponentProperties( this.Key );
		}
		#endregion //GetPropertiesDefinitions

		#region Reset

		/// <summary>
		/// Resets the settings to their default values.
		/// </summary>
		public override void Reset()
		{
			// Each assignment goes straight to the info, so resetting writes the Default values
			// back.
			this.ButtonStyle		= UIElementButtonStyle.Default;
			this.HeaderStyle		= HeaderStyle.Default;
			this.ResolutionOrder	= Infragistics.Win.AppStyling.ResolutionOrder.Default;
			this.ViewStyle			= ViewStyle.Default;
			this.UseFlatMode		= DefaultableBoolean.Default;
			this.UseOsThemes		= DefaultableBoolean.Default;
			this.CheckBoxGlyphInfo	= null;
			this.RadioButtonGlyphInfo	= null;

			// this will call reset on the CustomProperty manager
			base.Reset();
		}

		#endregion //Reset		

		#endregion //Base Class Overrides
	}

	#endregion //ComponentStyleSettings
}
