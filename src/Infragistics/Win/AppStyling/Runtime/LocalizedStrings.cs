/*
 * Maps named static read-only properties to fixed key strings, each getter passing its literal to
 * SR.GetString and returning that result unchanged. Nothing is cached or kept in fields, so every
 * read repeats the call and there is no shared state or required call order. GetString accepts any
 * key, for texts that have no property here.
 */
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Wraps resource keys for dialog, node and editor texts, looking each text up on every read so
	/// the current culture and any customizations apply.
	/// </summary>
	internal class LocalizedStrings
	{
		/// <summary>
		/// Passes the key through with no check of its own, so a null, empty or unknown key gets
		/// whatever SR.GetString does with it. The properties below call SR.GetString directly
		/// rather than going through this method.
		/// </summary>
		internal static string GetString(string name)
		{
			return SR.GetString(name);
		}

		/// <summary>
		/// Titles and texts come in pairs, such as this one with PromptToSaveDialogText, and each
		/// is a separate call, so a caller showing both makes two calls.
		/// </summary>
		internal static string PromptToSaveDialogTitle
		{
			get { return SR.GetString("PromptToSaveStyleLibrary_Dialog_Title"); }
		}

		internal static string PromptToSaveDialogText
		{
			get { return SR.GetString("PromptToSaveStyleLibrary_Dialog_Text"); }
		}

		/// <summary>
		/// Keys are plain literals the compiler does not check against anything, so a mistyped or
		/// renamed key only shows up when the getter runs.
		/// </summary>
		internal static string DefaultFontString
		{
			get { return SR.GetString("AppearanceEditor_FontName_Default"); }
		}

		internal static string DefaultFontSizeString
		{
			get { return SR.GetString("AppearanceEditor_FontSize_Default"); }
		}

		/// <summary>
		/// This property and the two after it read three distinct keys that share the
		/// RoleExplorer_Node_ prefix.
		/// </summary>
		internal static string UIRolesNodeText
		{
			get { return SR.GetString("RoleExplorer_Node_UIRoles"); }
		}

		internal static string ComponentRolesNodeText
		{
			get { return SR.GetString("RoleExplorer_Node_ComponentRoles"); }
		}

		internal static string SharedObjectRolesNodeText
		{
			get { return SR.GetString("RoleExplorer_Node_SharedObjects"); }
		}

		internal static string PromptToDeleteResourceDialogTitle
		{
			get { return SR.GetString("DeleteResource_Dialog_Title"); }
		}

		internal static string PromptToDeleteResourceDialogText
		{
			get { return SR.GetString("DeleteResource_Dialog_Text"); }
		}

		internal static string PromptToChangeDefaultComponentStyleSetTitle
		{
			get { return SR.GetString("ChangeComponentDefaultStyleSet_Dialog_Title"); }
		}

		internal static string PromptToChangeDefaultComponentStyleSetText
		{
			get { return SR.GetString("ChangeComponentDefaultStyleSet_Dialog_Text"); }
		}

		internal static string RoleFilterShowAll
		{
			get { return SR.GetString("RoleExplorer_Filter_ShowAll"); }
		}

		/// <summary>
		/// This key and the next two extend the ComponentRoles key with a suffix, giving three
		/// separate keys rather than one text with parameters.
		/// </summary>
		internal static string AllComponentsNodeText
		{
			get { return SR.GetString("RoleExplorer_Node_ComponentRoles_All"); }
		}

		internal static string InboxComponentsNodeText
		{
			get { return SR.GetString("RoleExplorer_Node_ComponentRoles_Inbox"); }
		}

		/// <summary>
		/// The key is looked up like every other text here.
		/// </summary>
		internal static string InfragisticsComponentsNodeText
		{
			get { return SR.GetString("RoleExplorer_Node_ComponentRoles_Infragistics"); }
		}

		internal static string PromptSelectFilteredOutRoleTitle
		{
			// The spaces inside the parentheses are only layout and do not change the key that is
			// passed.
			get { return SR.GetString( "SelectFilteredRole_Dialog_Title" ); }
		}

		internal static string PromptSelectFilteredOutRoleText
		{
			get { return SR.GetString( "SelectFilteredRole_Dialog_Text" ); }
		}

		internal static string PromptToDeleteColorCategoryDialogTitle
		{
			get { return SR.GetString("DeleteColorCategory_Dialog_Title"); }
		}

		internal static string PromptToDeleteColorCategoryDialogText
		{
			get { return SR.GetString("DeleteColorCategory_Dialog_Text"); }
		}

		internal static string PromptToDeleteStyleSetDialogTitle
		{
			get { return SR.GetString("DeleteStyleSet_Dialog_Title"); }
		}

		internal static string PromptToDeleteStyleSetDialogText
		{
			get { return SR.GetString("DeleteStyleSet_Dialog_Text"); }
		}

		internal static string MessageRoleNotValidForCurrentStyleSetTitle
		{
			get { return SR.GetString("InvalidRoleForCurrentStyleSet_Dialog_Title"); }
		}

		internal static string MessageRoleNotValidForCurrentStyleSetText
		{
			get { return SR.GetString("InvalidRoleForCurrentStyleSet_Dialog_Text"); }
		}

		/// <summary>
		/// From here on, each property name equals its key string. Above, names and keys differ:
		/// for example, PromptToDeleteResourceDialogTitle reads DeleteResource_Dialog_Title, so
		/// search by key, not by property name.
		/// </summary>
		internal static string PropertyEditor_BackgroundChunk_Title
		{
			get { return SR.GetString( "PropertyEditor_BackgroundChunk_Title" ); }
		}

		internal static string PropertyEditor_BorderChunk_Title
		{
			get { return SR.GetString( "PropertyEditor_BorderChunk_Title" ); }
		}

		internal static string PropertyEditor_FontChunk_Title
		{
			get { return SR.GetString( "PropertyEditor_FontChunk_Title" ); }
		}

		internal static string PropertyEditor_ImageChunk_Title
		{
			get { return SR.GetString( "PropertyEditor_ImageChunk_Title" ); }
		}

		internal static string PropertyEditor_OtherChunk_Title
		{
			get { return SR.GetString( "PropertyEditor_OtherChunk_Title" ); }
		}

		internal static string PropertyEditor_PreviewChunk_Title
		{
			get { return SR.GetString( "PropertyEditor_PreviewChunk_Title" ); }
		}

		internal static string PropertyEditor_ResourcesChunk_Title
		{
			get { return SR.GetString( "PropertyEditor_ResourcesChunk_Title" ); }
		}

		/// <summary>
		/// Two RoleEditor keys for property groups are followed by one for a tab, all with the same
		/// name-equals-key pattern.
		/// </summary>
		internal static string RoleEditor_CommonComponentProperties
		{
			get { return SR.GetString( "RoleEditor_CommonComponentProperties" ); }
		}

		internal static string RoleEditor_ComponentSpecificProperties
		{
			get { return SR.GetString( "RoleEditor_ComponentSpecificProperties" ); }
		}

		internal static string RoleEditor_Tab_Properties
		{
			get { return SR.GetString( "RoleEditor_Tab_Properties" ); }
		}

		internal static string PropertyEditor_ResourcesChunk_NoResources
		{
            get { return SR.GetString( "PropertyEditor_ResourcesChunk_NoResources" ); }
		}

		/// <summary>
		/// This one has a Text key with no matching Title property in this class.
		/// </summary>
		internal static string FontSizeInvalid_Dialog_Text
		{
            get { return SR.GetString( "FontSizeInvalid_Dialog_Text" ); }
		}

		/// <summary>
		/// The three toolbar texts end the class. Adding another only takes a new property that
		/// returns SR.GetString of a new literal, because this class keeps no list of keys to
		/// update.
		/// </summary>
		internal static string ToolbarButton_StyleSet_Add
		{
            get { return SR.GetString( "ToolbarButton_StyleSet_Add" ); }
		}

		internal static string ToolbarButton_StyleSet_Remove
		{
            get { return SR.GetString( "ToolbarButton_StyleSet_Remove" ); }
		}

		internal static string ToolbarButton_StyleSet_Manage
		{
            get { return SR.GetString( "ToolbarButton_StyleSet_Manage" ); }
		}
	}
}
