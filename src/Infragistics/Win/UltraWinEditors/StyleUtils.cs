/*
 * Holds the static lookup tables that describe the AppStylist roles, components and custom
 * properties of the editor controls, plus helpers that read those tables or resolve style values
 * through a control's ComponentRole. The role table has six slots per role and feeds
 * GetRolesHelper. GetRolesHelper builds role names or UIRoleDefinition objects for the roles whose
 * component flags overlap a requested ComponentType. The component table has eight slots per
 * component and is addressed by the position of a ComponentType's lowest set bit, so its rows must
 * follow the bit order of that enum. The resolution helpers start from
 * UltraControlBase.ComponentRole and fetch the UIRole for a Role value. They then combine the
 * role's style, the control's own value and a default, either through
 * StyleUtilities.CalculateResolvedValue or through the ComponentRole's property cache.
 */
using System;
using System.Drawing;
using System.Text;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;
using System.Windows.Forms;
using System.Collections;
using Infragistics.Win.UltraWinEditors.UltraWinCalc;

namespace Infragistics.Win.UltraWinEditors
{
	
	
	
		
	/// <summary>
	/// Contains helper methods for dealing with AppStylist Roles and Properties in WinEditors.
	/// </summary>
	internal sealed class StyleUtils
	{
		#region Private Constructor
		/// <summary>
		/// Private so the class is never instantiated; every member is static.
		/// </summary>
		private StyleUtils()
		{
		}
		#endregion Private Constructor

		#region Component/Role/Property info

		#region GetRolesHelper

		private const int STEP = 8;
		/// <summary>
		/// Each role occupies six consecutive slots in ROLES, and the ROLES_ constants below are
		/// offsets within one such group, so role k starts at k * ROLES_STEP.
		/// </summary>
		internal const int ROLES_STEP = 6;
		internal const int ROLES_ROLE_ENUM = 0;
		internal const int ROLES_ROLE_NAME = 1;
		internal const int ROLES_BASE_ROLE_NAME = 2;
		internal const int ROLES_ASSOCIATED_COMPONENTS = 3;
		internal const int ROLES_SUPPORTED_PROPERTIES = 4;
		internal const int ROLES_STATES = 5;
		/// <summary>
		/// Flat table read in groups of ROLES_STEP. The base role slot holds either a plain string
		/// naming a role defined elsewhere, or a Role value that GetRolesHelper turns into its name
		/// through GetRoleName, which finds it only if that role also has a row here. For example,
		/// UltraCalculatorButtonNumeric's base is UltraCalculatorButton, whose base is
		/// UltraCalculatorButtonBase, whose base is the string "Button". Adding a slot to a row
		/// without changing ROLES_STEP shifts every later row.
		/// </summary>
		private static object[] ROLES = new object[] 
		{
			// Role
			// Role name
			// Base Role
			// Components this can be associated with...
			// Supported properties
			// States
			Role.UltraCalculatorDropDown,
			"UltraCalculatorDropDown",
			"EditorControl",
			ComponentType.UltraCalculatorDropDown,
			SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled,

			Role.UltraCalculator,
			"UltraCalculator",
			"ControlArea",
			ComponentType.UltraCalculator,
			SupportedRoleProperties.BorderStyle,
			RoleState.Normal,

			Role.UltraCalculatorButtonBase,
			"UltraCalculatorButtonBase",
			"Button",
			ComponentType.UltraCalculator,
			SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled | RoleState.HotTracked,

			Role.UltraCalculatorButton,
			"UltraCalculatorButton",
			Role.UltraCalculatorButtonBase,
			ComponentType.UltraCalculator,
			SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled | RoleState.HotTracked,

			Role.UltraCalculatorButtonNumeric,
			"UltraCalculatorButtonNumeric",
			Role.UltraCalculatorButton,
			ComponentType.UltraCalculator,
			SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled | RoleState.HotTracked,

			Role.UltraCalculatorButtonAction,
			"UltraCalculatorButtonAction",
			Role.UltraCalculatorButton,
			ComponentType.UltraCalculator,
			SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled | RoleState.HotTracked,

			Role.UltraCalculatorButtonOperator,
			"UltraCalculatorButtonOperator",
			Role.UltraCalculatorButton,
			ComponentType.UltraCalculator,
			SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled | RoleState.HotTracked,

			Role.UltraCalculatorButtonImmediateAction,
			"UltraCalculatorButtonImmediateAction",
			Role.UltraCalculatorButton,
			ComponentType.UltraCalculator,
			SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled | RoleState.HotTracked,

			Role.UltraCalculatorButtonImmediateThenPendingCalculations,
			"UltraCalculatorButtonImmediateThenPendingCalculations",
			Role.UltraCalculatorButton,
			ComponentType.UltraCalculator,
			SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled | RoleState.HotTracked,

			Role.UltraCalculatorButtonPendingCalculations,
			"UltraCalculatorButtonPendingCalculations",
			Role.UltraCalculatorButton,
			ComponentType.UltraCalculator,
			SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled | RoleState.HotTracked,

			Role.UltraCalculatorEditArea,
			"UltraCalculatorEditArea",
			"EditorControl",
			ComponentType.UltraCalculator,
			SupportedRoleProperties.BorderStyle,
			RoleState.Normal,

			Role.UltraCalculatorDropDownHost,
			"UltraCalculatorDropDownHost",
			"ControlArea",
			ComponentType.UltraCalculatorDropDownHost,
			SupportedRoleProperties.BorderStyle,
			RoleState.Normal,

			Role.UltraCalculatorDropDownHostOkButton,
			"UltraCalculatorDropDownHostOkButton",
			Role.UltraCalculatorButtonBase,
			ComponentType.UltraCalculatorDropDownHost,
			SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled | RoleState.HotTracked,

			Role.UltraCalculatorDropDownHostCancelButton,
			"UltraCalculatorDropDownHostCancelButton",
			Role.UltraCalculatorButtonBase,
			ComponentType.UltraCalculatorDropDownHost,
			SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled | RoleState.HotTracked,

			Role.UltraCheckEditor,
			"UltraCheckEditor",
			"EditorControl",
			ComponentType.UltraCheckEditor,
			SupportedRoleProperties.ButtonStyle,
			RoleState.Normal,

			Role.UltraColorPicker,
			"UltraColorPicker",
			"EditorControl",
			ComponentType.UltraColorPicker,
			SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled, 

			Role.UltraComboEditor,
			"UltraComboEditor",
			"EditorControl",
			ComponentType.UltraComboEditor,
			SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled, 

			Role.UltraCurrencyEditor,
			"UltraCurrencyEditor",
			"EditorControl",
			ComponentType.UltraCurrencyEditor,
			SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled, 

			Role.UltraDateTimeEditor,
			"UltraDateTimeEditor",
			"EditorControl",
			ComponentType.UltraDateTimeEditor,
			SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled, 

			Role.UltraFontNameEditor,
			"UltraFontNameEditor",
			"EditorControl",
			ComponentType.UltraFontNameEditor,
			SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled, 

			Role.UltraNumericEditor,
			"UltraNumericEditor",
			"EditorControl",
			ComponentType.UltraNumericEditor,
			SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled, 

			Role.UltraOptionSet,
			"UltraOptionSet",
			"EditorControl",
			ComponentType.UltraOptionSet,
			SupportedRoleProperties.BorderStyle,
			RoleState.Normal,

			Role.UltraPictureBox,
			"UltraPictureBox",
			"EditorControl",
			ComponentType.UltraPictureBox,
			SupportedRoleProperties.BorderStyle,
			RoleState.Normal,

			Role.UltraTextEditor,
			"UltraTextEditor",
			"EditorControl",
			ComponentType.UltraTextEditor,
			SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled, 

			Role.UltraTimeZoneEditor,
			"UltraTimeZoneEditor",
			"EditorControl",
			ComponentType.UltraTimeZoneEditor,
			SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled, 

			Role.UltraTrackBar,
			"UltraTrackBar",
			"EditorControl",
			ComponentType.UltraTrackBar,
			SupportedRoleProperties.ButtonStyle,
			RoleState.Normal, 

			Role.UltraTimeSpanEditor,
			"UltraTimeSpanEditor",
			"EditorControl",
			ComponentType.UltraTimeSpanEditor,
			SupportedRoleProperties.BorderStyle | SupportedRoleProperties.ButtonStyle,
			RoleState.Normal | RoleState.Disabled, 

			Role.UltraRadioButton,
			"UltraRadioButton",
			"EditorControl",
			ComponentType.UltraRadioButton,
			SupportedRoleProperties.BorderStyle,
			RoleState.Normal,
		};


		/// <summary>
		/// Walks ROLES one row at a time and keeps the rows whose component flags share at least
		/// one bit with matchComponent. Each out array is null when its flag is false; otherwise it
		/// is an array in table order, possibly empty. Passing UltraCalculator selects ten rows,
		/// from UltraCalculator through UltraCalculatorEditArea, because the drop-down host and its
		/// OK and Cancel buttons carry UltraCalculatorDropDownHost instead.
		/// </summary>
		internal static void GetRolesHelper(out string[] roleNames, out UIRoleDefinition[] roleDefs, ComponentType matchComponent, bool getRoleNames, bool getRoleDefs)
		{
			// Lists are created only for the outputs that were asked for; the null checks further
			// down use them as the request flags.
			ArrayList roleDefsList = getRoleDefs ? new ArrayList() : null;
			ArrayList roleNameList = getRoleNames ? new ArrayList() : null;

			// Advancing by ROLES_STEP keeps i on the first slot of a row, so each offset constant
			// is added to i.
			for (int i = 0; i < ROLES.Length; i += ROLES_STEP)
			{
				// The test that follows is an overlap test, not an equality test: matchComponent
				// can combine flags, and ComponentType.All selects every row.
				ComponentType componentType = (ComponentType)ROLES[i + ROLES_ASSOCIATED_COMPONENTS];

				// Filter matching component types
				if ((matchComponent & componentType) == 0)
					continue;

				Role role = (Role)ROLES[i + ROLES_ROLE_ENUM];
				string roleName = (string)ROLES[i + ROLES_ROLE_NAME];
				string baseRoleName;
				object base_Role_Name = ROLES[i + ROLES_BASE_ROLE_NAME];

				// A Role value here means the base is another row of this table. Its string name
				// is looked up because UIRoleDefinition takes names, and a Role with no row would
				// give a null base name.
				if (base_Role_Name is Role)
					baseRoleName = GetRoleName((Role)base_Role_Name);
				else
					baseRoleName = (string)ROLES[i + ROLES_BASE_ROLE_NAME];

				RoleState states = (RoleState)ROLES[i + ROLES_STATES];

				if (roleDefsList != null)
				{
					// Supported properties are read only when definitions are requested, since
					// names alone do not need them.
					SupportedRoleProperties supportedRoleProps = (SupportedRoleProperties)ROLES[i + ROLES_SUPPORTED_PROPERTIES];
					UIRoleDefinition def = new UIRoleDefinition(roleName, baseRoleName, states, supportedRoleProps);	
					roleDefsList.Add(def);
				}

				if (roleNameList != null)
				{
					roleNameList.Add(roleName);
				}
			}

			// ArrayList.ToArray with an element type produces an array of that type, so the casts
			// hold; an output that was not requested stays null.
			roleDefs	= roleDefsList	!= null ? (UIRoleDefinition[])roleDefsList.ToArray(typeof(UIRoleDefinition))	: null;
			roleNames	= roleNameList	!= null ? (string[])roleNameList.ToArray(typeof(string))						: null;
		}

		/// <summary>
		/// Maps the four listed ViewStyle values to button styles. Any other value keeps
		/// UIElementButtonStyle.Default, the same result as Standard.
		/// </summary>
		internal static UIElementButtonStyle ViewStyleToButtonStyle(ViewStyle viewStyle)
		{
			UIElementButtonStyle style = UIElementButtonStyle.Default;

			switch (viewStyle)
			{
				case ViewStyle.Standard:
					style = UIElementButtonStyle.Default;
					break;
				case ViewStyle.OfficeXp:
					style = UIElementButtonStyle.OfficeXPToolbarButton;
					break;			
				case ViewStyle.Office2003:
					style = UIElementButtonStyle.Office2003ToolbarButton;
					break;
				case ViewStyle.VisualStudio2005:
					style = UIElementButtonStyle.VisualStudio2005Button;
					break;
			}

			return style;
		}
		#endregion GetRolesHelper

		#region GetComponentsHelper

		/// <summary>
		/// Stride of COMPONENTS. It is also reused as the stride of the custom property table,
		/// whose rows likewise have eight slots.
		/// </summary>
		private const int COMPONENTS_STEP = 8;
		/// <summary>
		/// One eight-slot row per component: flag, name, control type, embeddable editor type (null
		/// for the calculator and its drop-down host), a scrollbar flag, a tooltip flag, supported
		/// component properties and main Role. Rows are located by GetIndex, the position of the
		/// flag's lowest set bit, so row k must hold the component whose flag is 1 &lt;&lt; k.
		/// Reordering rows without matching ComponentType would make every accessor read another
		/// component's data.
		/// </summary>
		private static object[] COMPONENTS = new object[]
		{
			ComponentType.UltraCalculatorDropDown,
			"UltraCalculatorDropDown",
			typeof(UltraCalculatorDropDown),
			typeof(CalcDropDownEditor),
			false,
			false,
			SupportedComponentProperties.ViewStyle |
				SupportedComponentProperties.ButtonStyle |
					SupportedComponentProperties.UseOsThemes |
						SupportedComponentProperties.UseFlatMode |
								SupportedComponentProperties.ResolutionOrder |
									SupportedComponentProperties.CheckBoxGlyphInfo |
										SupportedComponentProperties.RadioButtonGlyphInfo,
			Role.UltraCalculatorDropDown,
	
			ComponentType.UltraCheckEditor,
			"UltraCheckEditor",
			typeof(UltraCheckEditor),
			typeof(CheckEditor),
			false,
			false,
			SupportedComponentProperties.ButtonStyle
				| SupportedComponentProperties.UseOsThemes
					| SupportedComponentProperties.UseFlatMode
						| SupportedComponentProperties.ResolutionOrder
							| SupportedComponentProperties.CheckBoxGlyphInfo,			
			Role.UltraCheckEditor,

			ComponentType.UltraColorPicker,
			"UltraColorPicker",
			typeof(UltraColorPicker),
			typeof(ColorPickerEditor),
			false,
			false,
			SupportedComponentProperties.ViewStyle
				| SupportedComponentProperties.ButtonStyle
					| SupportedComponentProperties.UseOsThemes
						| SupportedComponentProperties.UseFlatMode
								| SupportedComponentProperties.ResolutionOrder
									| SupportedComponentProperties.CheckBoxGlyphInfo
										| SupportedComponentProperties.RadioButtonGlyphInfo,
			Role.UltraColorPicker,

			ComponentType.UltraComboEditor,
			"UltraComboEditor",
			typeof(UltraComboEditor),
			typeof(EditorWithCombo),
			true,
			false,
			SupportedComponentProperties.ViewStyle
				| SupportedComponentProperties.ButtonStyle
					| SupportedComponentProperties.UseOsThemes
						| SupportedComponentProperties.UseFlatMode
								| SupportedComponentProperties.ResolutionOrder
									| SupportedComponentProperties.CheckBoxGlyphInfo
										| SupportedComponentProperties.RadioButtonGlyphInfo,
			Role.UltraComboEditor,

			ComponentType.UltraCurrencyEditor,
			"UltraCurrencyEditor",
			typeof(UltraCurrencyEditor),
			typeof(EditorWithMask),
			false,
			false,
			SupportedComponentProperties.ViewStyle
				| SupportedComponentProperties.ButtonStyle
					| SupportedComponentProperties.UseOsThemes
						| SupportedComponentProperties.UseFlatMode
								| SupportedComponentProperties.ResolutionOrder
									| SupportedComponentProperties.CheckBoxGlyphInfo
										| SupportedComponentProperties.RadioButtonGlyphInfo,
			Role.UltraCurrencyEditor,

			ComponentType.UltraDateTimeEditor,
			"UltraDateTimeEditor",
			typeof(UltraDateTimeEditor),
			typeof(DateTimeEditor),
			false,
			false,
			SupportedComponentProperties.ViewStyle
				| SupportedComponentProperties.ButtonStyle
					| SupportedComponentProperties.UseOsThemes
						| SupportedComponentProperties.UseFlatMode
								| SupportedComponentProperties.ResolutionOrder
									| SupportedComponentProperties.CheckBoxGlyphInfo
										| SupportedComponentProperties.RadioButtonGlyphInfo,
			Role.UltraDateTimeEditor,

			ComponentType.UltraFontNameEditor,
			"UltraFontNameEditor",
			typeof(UltraFontNameEditor),
			typeof(FontNameEditor),
			true,
			false,
			SupportedComponentProperties.ViewStyle
				| SupportedComponentProperties.ButtonStyle
					| SupportedComponentProperties.UseOsThemes
						| SupportedComponentProperties.UseFlatMode
								| SupportedComponentProperties.ResolutionOrder
									| SupportedComponentProperties.CheckBoxGlyphInfo
										| SupportedComponentProperties.RadioButtonGlyphInfo,
			Role.UltraFontNameEditor,

			ComponentType.UltraNumericEditor,
			"UltraNumericEditor",
			typeof(UltraNumericEditor),
			typeof(EditorWithMask),
			false,
			false,
			SupportedComponentProperties.ViewStyle
				| SupportedComponentProperties.ButtonStyle
					| SupportedComponentProperties.UseOsThemes
						| SupportedComponentProperties.UseFlatMode
								| SupportedComponentProperties.ResolutionOrder
									| SupportedComponentProperties.CheckBoxGlyphInfo
										| SupportedComponentProperties.RadioButtonGlyphInfo,
			Role.UltraNumericEditor,

			ComponentType.UltraOptionSet,
			"UltraOptionSet",
			typeof(UltraOptionSet),
			typeof(OptionSetEditor),
			false,
			false,
			SupportedComponentProperties.ButtonStyle
				| SupportedComponentProperties.UseOsThemes
					| SupportedComponentProperties.UseFlatMode
							| SupportedComponentProperties.ResolutionOrder
								| SupportedComponentProperties.RadioButtonGlyphInfo,
			Role.UltraOptionSet,

			ComponentType.UltraPictureBox,
			"UltraPictureBox",
			typeof(UltraPictureBox),
			typeof(EmbeddableImageRenderer),
			false,
			false,
			SupportedComponentProperties.UseOsThemes
				| SupportedComponentProperties.UseFlatMode
						| SupportedComponentProperties.ResolutionOrder,
			Role.UltraPictureBox,

			ComponentType.UltraTextEditor,
			"UltraTextEditor",
			typeof(UltraTextEditor),
			typeof(EditorWithText),
			false,
			false,
			SupportedComponentProperties.ViewStyle
				| SupportedComponentProperties.ButtonStyle
					| SupportedComponentProperties.UseOsThemes
						| SupportedComponentProperties.UseFlatMode
								| SupportedComponentProperties.ResolutionOrder
									| SupportedComponentProperties.CheckBoxGlyphInfo
										| SupportedComponentProperties.RadioButtonGlyphInfo,
			Role.UltraTextEditor,

			ComponentType.UltraTimeZoneEditor,
			"UltraTimeZoneEditor",
			typeof(UltraTimeZoneEditor),
			typeof(TimeZoneEditor),
			true,
			false,
			SupportedComponentProperties.ViewStyle
				| SupportedComponentProperties.ButtonStyle
					| SupportedComponentProperties.UseOsThemes
						| SupportedComponentProperties.UseFlatMode
								| SupportedComponentProperties.ResolutionOrder
									| SupportedComponentProperties.CheckBoxGlyphInfo
										| SupportedComponentProperties.RadioButtonGlyphInfo,
			Role.UltraTimeZoneEditor,

			ComponentType.UltraCalculator,
			"UltraCalculator",
			typeof(UltraCalculator),
			null,
			false,
			false,
			SupportedComponentProperties.ButtonStyle
				| SupportedComponentProperties.UseOsThemes
					| SupportedComponentProperties.UseFlatMode
							| SupportedComponentProperties.ResolutionOrder,
			Role.UltraCalculator,

			ComponentType.UltraCalculatorDropDownHost,
			"UltraCalculatorDropDownHost",
			typeof(CalcDropDownHost),
			null,
			false,
			false,
			SupportedComponentProperties.ButtonStyle
				| SupportedComponentProperties.UseOsThemes
					| SupportedComponentProperties.UseFlatMode
							| SupportedComponentProperties.ResolutionOrder,
			Role.UltraCalculatorDropDownHost,

			ComponentType.UltraTrackBar,
			"UltraTrackBar",
			typeof(UltraTrackBar),
			typeof(TrackBarEditor),
			false,
			false,
			SupportedComponentProperties.ViewStyle
				| SupportedComponentProperties.ButtonStyle
					| SupportedComponentProperties.UseOsThemes
						| SupportedComponentProperties.UseFlatMode
							| SupportedComponentProperties.ResolutionOrder,
			Role.UltraTrackBar,

			ComponentType.UltraTimeSpanEditor,
			"UltraTimeSpanEditor",
			typeof(UltraTimeSpanEditor),
			typeof(TimeSpanEditor),
			false,
			false,
			SupportedComponentProperties.ViewStyle
				| SupportedComponentProperties.ButtonStyle
					| SupportedComponentProperties.UseOsThemes
						| SupportedComponentProperties.UseFlatMode
							| SupportedComponentProperties.ResolutionOrder
								| SupportedComponentProperties.CheckBoxGlyphInfo
									| SupportedComponentProperties.RadioButtonGlyphInfo,
			Role.UltraTimeSpanEditor,

			ComponentType.UltraRadioButton,
			"UltraRadioButton",
			typeof(UltraRadioButton),
			typeof(RadioButtonEditor),
			false,
			false,
			SupportedComponentProperties.ButtonStyle
				| SupportedComponentProperties.UseOsThemes
					| SupportedComponentProperties.UseFlatMode
							| SupportedComponentProperties.ResolutionOrder
									| SupportedComponentProperties.RadioButtonGlyphInfo,
			Role.UltraRadioButton,
		};
		#endregion GetComponentsHelper

		#region GetCustomPropertiesHelper
		/// <summary>
		/// Filled on the first call to GetCustomPropertyNames and returned from then on; the names
		/// are literals in GetCustomPropertiesInfo, so rebuilding that table would give the same
		/// values.
		/// </summary>
		private static string[] cachedCustomPropertyNames = null;

		/// <summary>
		/// Takes slot 0 of every eight-slot property row. With the two rows present this gives
		/// ImageTransparentColor then GlyphStyle, so position i matches CachedProperty value i.
		/// </summary>
		private static string[] GetCustomPropertyNames()
		{
			if (cachedCustomPropertyNames != null)
				return cachedCustomPropertyNames;

			object[] individualProps = GetCustomPropertiesInfo();
			// Integer division of the slot count by the stride: 16 slots / 8 gives 2 names.
			string[] propNames = new string[individualProps.Length / COMPONENTS_STEP];

            for (int i = 0; i < individualProps.Length; i += COMPONENTS_STEP)
				propNames[i / COMPONENTS_STEP] = (string)individualProps[i];

			cachedCustomPropertyNames = propNames;

			return propNames;
		}

		/// <summary>
		/// Indexes the name array by the enum's numeric value. It therefore serves only
		/// CachedProperty values that have a row in the property table: ImageTransparentColor (0)
		/// and GlyphStyle (1).
		/// </summary>
		internal static string GetCustomPropertyName(CachedProperty prop)
		{
			string[] names = GetCustomPropertyNames();
			return names[(int)prop];			
		}

		/// <summary>
		/// Builds a new array on each call. Each property uses the eight slots listed in the
		/// comments below, read by position in GetCustomProperties and GetCustomPropertyNames, so
		/// the slot order must stay fixed and the row order must match CachedProperty.
		/// </summary>
		private static object[] GetCustomPropertiesInfo()
		{			
			// ImageTransparentColor applies to every component except UltraCalculator (All with
			// that bit cleared). GlyphStyle applies only to the check editor and the option set,
			// carries Obsolete and Browsable(false) attributes, and has the obsolete-use warning
			// suppressed around it.
			object[] properties = new object[]
			{
				// AS Property name,
				// Property Type
				// Property Default value
				// Converter type
				// Value constraint
				// Component type - specify the type enum for the component that the property applies to. 
				// Description key for property. 
				// Attributes

				"ImageTransparentColor",
				typeof(Color),
				Color.Empty,
				null,
				null, 
				ComponentType.All & ~ComponentType.UltraCalculator,
				"LD_UltraTextEditor_P_ImageTransparentColor",
				null,

				#pragma warning disable 618,1591
				"GlyphStyle",
				typeof(GlyphStyle),
				GlyphStyle.Default,
				null, 
				null, 
				ComponentType.UltraCheckEditor | ComponentType.UltraOptionSet,  
				"LD_UltraOptionSet_P_GlyphStyle",
				new Attribute[] 
				{
					new ObsoleteAttribute("The GlyphStyle property has been replaced by the GlyphInfo property."),
					new System.ComponentModel.BrowsableAttribute(false)
				}
				#pragma warning restore 618
			};

			return properties;
		}

		/// <summary>
		/// Creates an AppStyleProperty for each property row whose component flags overlap the
		/// given component, then sets its default, constraint and localized description. New
		/// objects are made on every call. For UltraCheckEditor both properties are returned; for
		/// UltraCalculator the result is empty, since ImageTransparentColor excludes it and
		/// GlyphStyle does not name it.
		/// </summary>
		internal static Infragistics.Win.AppStyling.Definitions.AppStyleProperty[] GetCustomProperties(ComponentType component)
		{
			object[] allProps = GetCustomPropertiesInfo();

			ArrayList customProps = new ArrayList();

            for (int i = 0; i < allProps.Length; i += COMPONENTS_STEP)
			{
				// Slot 5 holds the component flags; every slot is read at a fixed offset from the
				// row start i.
				ComponentType componentType = (ComponentType)allProps[5 + i];

				if ((component & componentType) == 0)
					continue;

				string propName		= (string)allProps[0 + i];
				Type propType		= (Type)allProps[1 + i];
				object propDefault	= allProps[2 + i];
				AppStylePropertyConverter converter = (AppStylePropertyConverter)allProps[3 + i];

				ValueConstraint constraint =  (ValueConstraint)allProps[4 + i];

				// Slot 7 is an Attribute array or null. It is wrapped in an AttributeCollection so
				// that metadata such as Obsolete stays with the property.
				AppStyleProperty prop	= new AppStyleProperty(propName, propType, converter, new System.ComponentModel.AttributeCollection((Attribute[])allProps[i + 7]));
				

				prop.DefaultValue	= propDefault;
				prop.Constraint		= constraint;

				string description = (string)allProps[6 + i];

				// Slot 6 is a resource key, not display text. It is resolved through SR.GetString
				// only when non-empty; otherwise the description is left unset.
				if (description != null && description.Length > 0)
					prop.Description = Shared.SR.GetString(description);

				customProps.Add(prop);
               
			}


			return (Infragistics.Win.AppStyling.Definitions.AppStyleProperty[])customProps.ToArray(typeof(Infragistics.Win.AppStyling.Definitions.AppStyleProperty));

		}
		#endregion GetCustomPropertiesHelper
		#endregion Component/Role/Property info

		#region Cached properties

		#region CachedProperty Enum

		/// <summary>
		/// Values serve as integer slots in the ComponentRole property cache and, for the first
		/// two, as positions in the custom property name array, so their order and numbering must
		/// be kept. LastValue aliases the highest member.
		/// </summary>
		internal enum CachedProperty
		{
			ImageTransparentColor,
			GlyphStyle,
			CheckBoxGlyphInfo,
			RadioButtonGlyphInfo,
			DisplayStyle,
			BorderStyle,
			BorderStyleEditArea,
			LastValue = BorderStyleEditArea,
		}
		#endregion CachedProperty Enum

		#region Cached Property Methods

		/// <summary>
		/// Reads the flag from the resolution order info of the control's component role.
		/// </summary>
		internal static bool UseControlInfo(UltraControlBase ultraCtrl)
		{
			ResolutionOrderInfo resOrder = GetResolutionOrder(ultraCtrl);

			return resOrder.UseControlInfo;
		}

		/// <summary>
		/// The component role may be null and is passed to ComponentRole.GetResolutionOrderInfo as
		/// it is.
		/// </summary>
		internal static ResolutionOrderInfo GetResolutionOrder(UltraControlBase ultraCtrl)
		{
			ComponentRole role = GetComponentRole(ultraCtrl);
			return ComponentRole.GetResolutionOrderInfo(role);
		}

		/// <summary>
		/// Single access point for the role: every overload taking an UltraControlBase goes through
		/// here, and the control itself must not be null.
		/// </summary>
		internal static ComponentRole GetComponentRole(UltraControlBase ultraCtrl)
		{
			return ultraCtrl.ComponentRole;
		}

		internal static UIRole GetRole(UltraControlBase ultraCtrl, Role role)
		{
			ResolutionOrderInfo resOrder;
			return GetRole(ultraCtrl, role, out resOrder);
		}

		/// <summary>
		/// Returns null when there is no component role. Otherwise it looks up the UIRole by the
		/// Role's numeric value, so the Role enum order decides which role is fetched.
		/// </summary>
		internal static UIRole GetRole(ComponentRole componentRole, Role role)
		{
			if (componentRole == null)
				return null;

			return componentRole.GetRole((int)role);
		}

		internal static UIRole GetRole(UltraControlBase ultraCtrl, Role role, out ResolutionOrderInfo resOrder)
		{
			return GetRole(GetComponentRole(ultraCtrl), role, out resOrder);
		}

		/// <summary>
		/// The out value is computed before the null check, so it is always assigned even when no
		/// role is returned.
		/// </summary>
		internal static UIRole GetRole(ComponentRole componentRole, Role role, out ResolutionOrderInfo resOrder)
		{
			resOrder = ComponentRole.GetResolutionOrderInfo(componentRole);
			
			if (componentRole == null)
				return null;

			return componentRole.GetRole((int)role);
		}

		/// <summary>
		/// Reports false with a null value when the control has no component role; otherwise the
		/// component role's cache answers, keyed by the CachedProperty number.
		/// </summary>
		internal static bool GetCachedPropertyVal(UltraControlBase ultraCtrl, CachedProperty prop, out object val)
		{
			ComponentRole role = GetComponentRole(ultraCtrl);

			if (role != null)
				return role.GetCachedProperty((int)prop, out val);

			val = null;
			return false;
		}

		/// <summary>
		/// Reads the role's border style and passes it, with the control value, to
		/// CachePropertyValue, using UIElementBorderStyle.Default as the value that means unset.
		/// </summary>
		internal static object CacheBorderStylePropertyValue(UltraControlBase ultraCtrl, CachedProperty prop, Role role, UIElementBorderStyle controlVal, UIElementBorderStyle resolveVal)
		{
			UIElementBorderStyle styleVal = GetRoleBorderStyle(ultraCtrl, role);
			return CachePropertyValue(ultraCtrl, prop, styleVal, controlVal, UIElementBorderStyle.Default, resolveVal);			
		}

		/// <summary>
		/// Button-style counterpart of the border-style method, with UIElementButtonStyle.Default
		/// as the unset value.
		/// </summary>
		internal static object CacheButtonStylePropertyValue(UltraControlBase ultraCtrl, CachedProperty prop, Role role, UIElementButtonStyle controlVal, UIElementButtonStyle resolveVal)
		{
			UIElementButtonStyle styleVal = GetRoleButtonStyle(ultraCtrl, role);
			return CachePropertyValue(ultraCtrl, prop, styleVal, controlVal, UIElementButtonStyle.Default, resolveVal);
		}

		/// <summary>
		/// With a component role, the role combines the style, control, default and resolve values
		/// and caches the result under the property's slot. Without one, the style value is ignored
		/// and only the control value is resolved against the default.
		/// </summary>
		internal static object CachePropertyValue(UltraControlBase ultraCtrl, CachedProperty prop, object styleValue, object controlVal, object defVal, object resolveVal)
		{
			ComponentRole role = GetComponentRole(ultraCtrl);

			if (role != null)
				return role.CachePropertyValue(styleValue, controlVal, defVal, resolveVal, (int)prop);

			
			return ResolveValueHelper(controlVal, defVal, resolveVal);
		}

		/// <summary>
		/// Replaces a value equal to the default with the resolve value. The first test compares
		/// the boxed arguments by reference, so it blocks the swap only when the same object is
		/// passed for both. Example: val Default, defVal Default, resolveVal OfficeXPToolbarButton,
		/// each boxed separately, gives OfficeXPToolbarButton; any val not equal to defVal comes
		/// back unchanged.
		/// </summary>
		static private object ResolveValueHelper(object val, object defVal, object resolveVal)
		{
			if (defVal != resolveVal && object.Equals(val, defVal))
				return resolveVal;
			
			return val;
		}

		/// <summary>
		/// Finds the style value itself before caching. The glyph-info properties come from the
		/// role's own properties; any other property comes from the custom AppStylist property of
		/// the same name. val stays null when the role does not define that property.
		/// </summary>
		internal static object CachePropertyValue(UltraControlBase ultraCtrl, CachedProperty prop, object controlVal, object defVal, object resolveVal)
		{
			ComponentRole role = GetComponentRole(ultraCtrl);

			if (role != null)
			{
				object val = null;

				if (prop == CachedProperty.CheckBoxGlyphInfo)
					val = role.CheckBoxGlyphInfo;
				else if (prop == CachedProperty.RadioButtonGlyphInfo)
					val = role.RadioButtonGlyphInfo;
				else
				{
					string propName = GetCustomPropertyName(prop);

					if (role.HasProperty(propName))
						val = role.GetProperty(propName);
				}

				// The component role merges the style value found above with the control value and
				// stores the result under the property's number.
				return role.CachePropertyValue(val, controlVal, defVal, resolveVal, (int)prop);
			}


			return ResolveValueHelper(controlVal, defVal, resolveVal);
		}
		#endregion Cached Property Methods

		#endregion Cached properties

		#region Role Methods
		/// <summary>
		/// Both overloads that take a control resolve through the ComponentRole overload below.
		/// This one first turns the Role value into a UIRole, which is null when there is no
		/// component role.
		/// </summary>
		internal static UIElementButtonStyle GetResolvedButtonStyle(UltraControlBase ultraCtrl, Role eRole, UIElementButtonStyle controlVal, UIElementButtonStyle resolveVal)
		{
			ComponentRole componentRole;			
			componentRole = GetComponentRole(ultraCtrl);

			return GetResolvedButtonStyle(componentRole, GetRole(componentRole, eRole), controlVal, resolveVal);
		}

		internal static UIElementButtonStyle GetResolvedButtonStyle(UltraControlBase ultraCtrl, UIRole role, UIElementButtonStyle controlVal, UIElementButtonStyle resolveVal)
		{
			ComponentRole componentRole;
			componentRole = GetComponentRole(ultraCtrl);

			return GetResolvedButtonStyle(componentRole, role, controlVal, resolveVal);
		}

		/// <summary>
		/// Without a component role, the default resolution order is used and the role style is
		/// Default, so the result rests on the control and resolve values alone. Otherwise the
		/// component role's resolution order decides how the role style and the control value rank
		/// in StyleUtilities.CalculateResolvedValue, with UIElementButtonStyle.Default treated as
		/// unset.
		/// </summary>
		internal static UIElementButtonStyle GetResolvedButtonStyle(ComponentRole componentRole, UIRole role, UIElementButtonStyle controlVal, UIElementButtonStyle resolveVal)
		{
			ResolutionOrder resOrder;

			if (componentRole == null) 
				resOrder = ResolutionOrder.Default;
			else
				resOrder = componentRole.ResolutionOrder;

			return (UIElementButtonStyle)StyleUtilities.CalculateResolvedValue(resOrder, GetRoleButtonStyle(componentRole, role), controlVal, UIElementButtonStyle.Default, resolveVal);		
		}

		internal static UIElementBorderStyle GetResolvedBorderStyle(UltraControlBase ultraCtrl, Role eRole, UIElementBorderStyle controlVal, UIElementBorderStyle resolveVal)
		{
			ComponentRole componentRole;			
			componentRole = GetComponentRole(ultraCtrl);

			return GetResolvedBorderStyle(componentRole, GetRole(componentRole, eRole), controlVal, resolveVal);
		}

		internal static UIElementBorderStyle GetResolvedBorderStyle(UltraControlBase ultraCtrl, UIRole role, UIElementBorderStyle controlVal, UIElementBorderStyle resolveVal)
		{
			ComponentRole componentRole;			
			componentRole = GetComponentRole(ultraCtrl);

			return GetResolvedBorderStyle(componentRole, role, controlVal, resolveVal);

		}

		/// <summary>
		/// Border-style counterpart of the button-style resolver, with the same handling of a null
		/// component role and UIElementBorderStyle.Default as the unset value.
		/// </summary>
		internal static UIElementBorderStyle GetResolvedBorderStyle(ComponentRole componentRole, UIRole role, UIElementBorderStyle controlVal, UIElementBorderStyle resolveVal)
		{
			ResolutionOrder resOrder;

			if (componentRole == null) 
				resOrder = ResolutionOrder.Default;
			else
				resOrder = componentRole.ResolutionOrder;

			return (UIElementBorderStyle)StyleUtilities.CalculateResolvedValue(resOrder, GetRoleBorderStyle(componentRole, role), controlVal, UIElementBorderStyle.Default, resolveVal);		
		}

		internal static UIElementBorderStyle GetRoleBorderStyle(UltraControlBase ultraCtrl, Role eRole)
		{
			return GetRoleBorderStyle(GetComponentRole(ultraCtrl), eRole);
		}

		internal static UIElementBorderStyle GetRoleBorderStyle(ComponentRole componentRole, Role eRole)
		{
			return GetRoleBorderStyle(componentRole, GetRole(componentRole, eRole));
		}

		/// <summary>
		/// A null role gives UIElementBorderStyle.Default; otherwise the role's BorderStyle is
		/// returned as it is.
		/// </summary>
		internal static UIElementBorderStyle GetRoleBorderStyle(ComponentRole componentRole, UIRole role)
		{
			if (role == null) return UIElementBorderStyle.Default;

			return role.BorderStyle;
		}

		internal static UIElementButtonStyle GetRoleButtonStyle(UltraControlBase ultraCtrl, Role eRole)
		{
			return GetRoleButtonStyle(GetComponentRole(ultraCtrl), eRole);			
		}

		/// <summary>
		/// Unlike the border style, a role's button style is requested with the component role
		/// passed in, so the result can depend on the component; a missing role gives Default.
		/// </summary>
		internal static UIElementButtonStyle GetRoleButtonStyle(ComponentRole componentRole, Role eRole)
		{
			UIRole uiRole = GetRole(componentRole, eRole);


			if (uiRole == null)
				return UIElementButtonStyle.Default;

			return uiRole.GetButtonStyle(componentRole);
		}

		internal static UIElementButtonStyle GetRoleButtonStyle(ComponentRole componentRole, UIRole role)
		{
			if (role == null) return UIElementButtonStyle.Default;

			return role.GetButtonStyle(componentRole);
		}


		/// <summary>
		/// Clears the component role's cached values so the next CachePropertyValue call recomputes
		/// them; it does nothing when the control has no component role.
		/// </summary>
		internal static void DirtyCachedPropertyVals(UltraControlBase ultraCtrl)
		{
			ComponentRole role = GetComponentRole(ultraCtrl);

			if (role != null)
				role.ClearCachedPropertyValues();
		}

		#endregion Role Methods

		#region ComponentType enum

		/// <summary>
		/// One bit per component, in the same order as the COMPONENTS rows; GetIndex turns a flag
		/// back into that row number. All sets the low 20 bits, more than the 17 defined, so it
		/// overlaps every component.
		/// </summary>
		[Flags]
		internal enum ComponentType
		{
			UltraCalculatorDropDown				= 0x00000001,
			UltraCheckEditor					= 0x00000002,
			UltraColorPicker					= 0x00000004,
			UltraComboEditor					= 0x00000008,
			UltraCurrencyEditor					= 0x00000010,
			UltraDateTimeEditor					= 0x00000020,
			UltraFontNameEditor					= 0x00000040,
			UltraNumericEditor					= 0x00000080,
			UltraOptionSet						= 0x00000100,
			UltraPictureBox						= 0x00000200,
			UltraTextEditor						= 0x00000400,
			UltraTimeZoneEditor					= 0x00000800,
			UltraCalculator						= 0x00001000,
            UltraCalculatorDropDownHost			= 0x00002000,
            UltraTrackBar                       = 0x00004000,
            UltraTimeSpanEditor					= 0x00008000,
            UltraRadioButton					= 0x00010000,
			LastValue = UltraRadioButton,
			All = 0x000FFFFF,
		}

		#endregion ComponentType enum

		#region Role enum
		/// <summary>
		/// Numeric values act as role indexes in ComponentRole.GetRole and as positions in the
		/// result of GetSortedRoleNamesForCaching, so inserting a member renumbers every member
		/// after it.
		/// </summary>
		internal enum Role
		{
			UltraCalculatorDropDown,
			UltraCalculator,
			UltraCalculatorButtonBase,
			UltraCalculatorButton,
			UltraCalculatorButtonNumeric,
			UltraCalculatorButtonAction,
			UltraCalculatorButtonOperator,
			UltraCalculatorButtonImmediateAction,
			UltraCalculatorButtonImmediateThenPendingCalculations,
			UltraCalculatorButtonPendingCalculations,
			UltraCalculatorEditArea,
			UltraCalculatorDropDownHost,
			UltraCalculatorDropDownHostOkButton,
			UltraCalculatorDropDownHostCancelButton,
			UltraCheckEditor,
			UltraColorPicker,
			UltraComboEditor,
			UltraCurrencyEditor,
			UltraDateTimeEditor,
			UltraFontNameEditor,
			UltraNumericEditor,
			UltraOptionSet,
			UltraPictureBox,
			UltraTextEditor,
			UltraTimeZoneEditor,
            UltraTrackBar,
			UltraTimeSpanEditor,
            UltraRadioButton,
		}
		#endregion Role enum

		#region StyleUtilities Wrapper Methods

  
		/// <summary>
		/// With a null role, appData and flags are left exactly as passed in.
		/// </summary>
		internal static void ResolveAppearance(UIRole role, Infragistics.Win.AppStyling.RoleState state, ref AppearanceData appData, ref AppearancePropFlags flags)
		{
			if (role != null)
				role.ResolveAppearance(ref appData, ref flags, state);
		}

		/// <summary>
		/// Reports false when there is no role.
		/// </summary>
		internal static bool HasAppearance(UIRole role, Infragistics.Win.AppStyling.RoleState state)
		{
			if (role != null)
				return role.HasAppearance(state);

			return false;
		}

		#endregion StyleUtilities Wrapper Methods

		#region Utility

		/// <summary>
		/// Returns the position of the lowest set bit: UltraTextEditor (0x400) gives 10, and
		/// UltraCheckEditor | UltraTextEditor gives 1. A value with no bits set runs the loop out
		/// and returns 32, which has no row in COMPONENTS.
		/// </summary>
		internal static int GetIndex(ComponentType componentType)
		{
			int bits = (int)componentType;
			int i;

			for (i = 0; i < 32; i++)
			{
                if (((bits >> i) & 1) != 0)
					return i;
			}

			return i;
		}

		internal static void DebugComponents(ComponentType componentType)
		{
		}

		/// <summary>
		/// A row starts at index * COMPONENTS_STEP, and slot 1 is the name. For UltraTextEditor, 10
		/// * 8 + 1 = 81, which holds "UltraTextEditor".
		/// </summary>
		internal static string GetComponentName(ComponentType componentType)
		{
			DebugComponents(componentType);

			int index = GetIndex(componentType);
			
			return (string)COMPONENTS[index * COMPONENTS_STEP + 1];
		}

		/// <summary>
		/// Slot 2 of the component row: the control's Type.
		/// </summary>
		internal static Type GetComponentType(ComponentType componentType)
		{
			DebugComponents(componentType);
			return (Type)COMPONENTS[GetIndex(componentType) * COMPONENTS_STEP + 2];
		}

		/// <summary>
		/// Slot 7 of the component row: the component's main Role.
		/// </summary>
		internal static Role GetMainRole(ComponentType componentType)
		{
			DebugComponents(componentType);
			return (Role)COMPONENTS[GetIndex(componentType) * COMPONENTS_STEP + 7];
		}

		/// <summary>
		/// Works only when the component role is a WinEditorsControlRole, whose ComponentType picks
		/// the main Role from COMPONENTS; any other role, or none, gives null.
		/// </summary>
		internal static UIRole GetMainRole(UltraControlBase ultraCtrl)
		{
			WinEditorsControlRole role = GetComponentRole(ultraCtrl) as WinEditorsControlRole;

			if (role == null)
				return null;

			return GetRole(role, GetMainRole(role.ComponentType));
		}

		/// <summary>
		/// Slot 3: the embeddable editor type, null for UltraCalculator and
		/// UltraCalculatorDropDownHost.
		/// </summary>
		internal static Type GetComponentEditorType(ComponentType componentType)
		{
			DebugComponents(componentType);
			return (Type)COMPONENTS[GetIndex(componentType) * COMPONENTS_STEP + 3];
		}

		/// <summary>
		/// Slot 4; in the table it is true only for the combo, font name and time zone editors.
		/// </summary>
		internal static bool UseScrollbars(ComponentType componentType)
		{
			DebugComponents(componentType);
			return (bool)COMPONENTS[GetIndex(componentType) * COMPONENTS_STEP + 4];
		}

		/// <summary>
		/// Slot 5; every row in the table holds false.
		/// </summary>
		internal static bool UseToolTips(ComponentType componentType)
		{
			DebugComponents(componentType);
			return (bool)COMPONENTS[GetIndex(componentType) * COMPONENTS_STEP + 5];
		}

		/// <summary>
		/// Slot 6: the SupportedComponentProperties flags that the component exposes.
		/// </summary>
		internal static SupportedComponentProperties GetSupportedProperties(ComponentType componentType)	
		{
			DebugComponents(componentType);
			return (SupportedComponentProperties)COMPONENTS[GetIndex(componentType) * COMPONENTS_STEP + 6];
		}

		/// <summary>
		/// Requests definitions only, so the names output comes back null and is discarded.
		/// </summary>
		internal static UIRoleDefinition[] GetRoleDefinitions(ComponentType matchComponent)
		{
			string[] names;
			UIRoleDefinition[] roleDefs;
			GetRolesHelper(out names, out roleDefs, matchComponent, false, true);
			return roleDefs;
		}

		/// <summary>
		/// Requests names only, so no UIRoleDefinition objects are built.
		/// </summary>
		internal static string[] GetRoleNames(ComponentType matchComponent)
		{
			UIRoleDefinition[] roleDefs;
			string[] names;
			GetRolesHelper(out names, out roleDefs, matchComponent, true, false);
			return names;
		}

		/// <summary>
		/// Linear scan over the first slot of each row. Returns the name of the first match, or
		/// null when the Role has no row.
		/// </summary>
		internal static string GetRoleName(Role eRole)
		{
            for (int i = 0; i < ROLES.Length; i += ROLES_STEP)
			{
                if (eRole == (Role)ROLES[i])
					return (string)ROLES[i + 1];
			}

			return null;
		}

		/// <summary>
		/// Concatenates arr1 then arr2 and keeps duplicates. When either input is null or empty,
		/// the other array itself is returned rather than a copy, so two null inputs give null.
		/// </summary>
		internal static string[] Combine(string[] arr1, string[] arr2)
		{
			if (arr1 == null || arr1.Length == 0)
				return arr2;

			if (arr2 == null || arr2.Length == 0)
				return arr1;

			string[] combined = new string[arr1.Length + arr2.Length];

			int index = 0;

			for (int i = 0; i < arr1.Length; i++)
				combined[index++] = arr1[i];

			for (int i = 0; i < arr2.Length; i++)
				combined[index++] = arr2[i];

			return combined;
		}
		
		/// <summary>
		/// Maps each Role to its name in order; a Role without a row gives a null entry.
		/// </summary>
		internal static string[] GetRoleNames(Role[] roles)
		{
			string[] names = new string[roles.Length];

			for (int i = 0; i < roles.Length; i++)
				names[i] = GetRoleName(roles[i]);

			return names;
		}
		
		/// <summary>
		/// Builds an array indexed by Role value rather than by table order: with 28 rows, names[3]
		/// is "UltraCalculatorButton". Values outside the range are skipped, and if two rows share
		/// a Role the first one wins.
		/// </summary>
		internal static string[] GetSortedRoleNamesForCaching()
		{
			string[] names = new string[ROLES.Length / ROLES_STEP];

			for (int i = 0; i < ROLES.Length; i += ROLES_STEP)
			{
				Role role = (Role)ROLES[i + ROLES_ROLE_ENUM];
				string name = (string)ROLES[i + ROLES_ROLE_NAME];

				int index = (int)role;

				if (index >= 0 && index < names.Length && names[index] == null)
					names[index] = name;
			}

			return names;
		}

		/// <summary>
		/// True only when the control exists, is enabled and has a window handle, and the cursor
		/// lies inside its client rectangle.
		/// </summary>
		internal static bool IsHottracking(Control ctrl)
		{
			if (ctrl == null || !ctrl.Enabled || !ctrl.IsHandleCreated)
				return false;

			// Control.MousePosition is in screen coordinates, so it is converted to client
			// coordinates before the client-area test.
			Point mousePos = ctrl.PointToClient(Control.MousePosition);

			Rectangle bounds = ctrl.ClientRectangle;
			return bounds.Contains(mousePos);
		}
		#endregion Utility
	}
}
