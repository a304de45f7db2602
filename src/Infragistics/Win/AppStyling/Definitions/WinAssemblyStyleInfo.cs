using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;

[assembly: Infragistics.Win.AppStyling.Definitions.AssemblyStyleInfo(typeof(Infragistics.Win.AppStyling.Definitions.WinAssemblyStyleInfo))]

namespace Infragistics.Win.AppStyling.Definitions
{
	/// <summary>
	/// What the Win core declares to the application styling: the roles its elements ask their
	/// component for, the objects several components share (the scroll bars, the tool tips, the
	/// drag and drop indicator and the embeddable editors) with the custom properties the core
	/// reads from them, and the components the inbox control styler gives the standard Windows
	/// Forms controls, with the control properties it sets from the style.
	/// </summary>
	public class WinAssemblyStyleInfo : AssemblyStyleInfo
	{
		#region Roles

		// The role names the core's elements and editors ask for (their own names: the core
		// gives them no base roles). RoleState.Normal is the state every element resolves; the
		// others are those the elements pass when they resolve the role.
		private static readonly object[] Roles = new object[]
		{
			"ValueList", RoleState.Normal,
			"ValueListItem", RoleState.Normal | RoleState.Selected,
			"ComboValueListDropDown", RoleState.Normal,
			"OptionSetEditorItem", RoleState.Normal | RoleState.HotTracked,
			"DotNetMonthDropDown", RoleState.Normal,
			"DotNetMonthDropDownTitle", RoleState.Normal,
			"MaskLiteralChar", RoleState.Normal,
			"MaskPromptChar", RoleState.Normal,
			"NotificationBadge", RoleState.Normal,
			"PressAndHoldGestureIndicator", RoleState.Normal,
			"PanGestureDragSelectionRectangle", RoleState.Normal,
			"ScrollBarVertical", RoleState.Normal,
			"ScrollBarThumbVertical", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"ScrollBarTrackVertical", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"ScrollBarTrackSectionTop", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"ScrollBarTrackSectionBottom", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"ScrollBarTrackSectionLeft", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"ScrollBarTrackSectionRight", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"ScrollBarArrowUp", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"ScrollBarArrowDown", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"ScrollBarArrowLeft", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"ScrollBarArrowRight", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"ScrollBarMinButtonVertical", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"ScrollBarMaxButtonVertical", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"ScrollBarMinButtonHorizontal", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"ScrollBarMaxButtonHorizontal", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"ScrollBarButton", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"EditorControl", RoleState.Normal,
			"Button", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"ComboDropDownButton", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"SpinButton", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"InkEditorPopupButton", RoleState.Normal | RoleState.HotTracked | RoleState.Pressed,
			"DropDownResizeHandle", RoleState.Normal,
			"ExpansionIndicator", RoleState.Normal | RoleState.Expanded,
			"ScrollBarIntersection", RoleState.Normal,
			"SplitterBar", RoleState.Normal,
		};

		/// <summary>The names of the scroll bar roles (the roles of the "ScrollBar" shared object).</summary>
		private static string[] GetScrollBarRoleNames()
		{
			List<string> names = new List<string>();

			for (int i = 0; i < Roles.Length; i += 2)
			{
				string name = (string)Roles[i];

				if (name.StartsWith("ScrollBar", StringComparison.Ordinal))
					names.Add(name);
			}

			return names.ToArray();
		}

		/// <summary>The roles of the core.</summary>
		public override UIRoleDefinition[] GetRoles()
		{
			UIRoleDefinition[] roles = new UIRoleDefinition[Roles.Length / 2];

			for (int i = 0; i < roles.Length; i++)
				roles[i] = new UIRoleDefinition((string)Roles[2 * i], null, (RoleState)Roles[2 * i + 1], SupportedRoleProperties.None);

			return roles;
		}

		#endregion Roles

		#region Shared objects

		/// <summary>
		/// The shared objects of the core: the scroll bars, the tool tips (every component with
		/// scroll bars or tool tips is linked to them), the drag and drop indicator and the
		/// embeddable editors, named as the editors name themselves.
		/// </summary>
		public override SharedObjectDefinition[] GetSharedObjects()
		{
			List<SharedObjectDefinition> sharedObjects = new List<SharedObjectDefinition>();

			SharedObjectDefinition scrollBar = new SharedObjectDefinition("ScrollBar", typeof(ScrollBarLook));
			scrollBar.RelatedRoles = GetScrollBarRoleNames();
			scrollBar.CustomProperties = new AppStyleProperty[]
			{
				new AppStyleProperty("ScrollBarArrowStyle", typeof(ScrollBarArrowStyle), null),
				new AppStyleProperty("ShowMinMaxButtons", typeof(DefaultableBoolean), null),
				new AppStyleProperty("MinimumThumbWidth", typeof(int), null),
				new AppStyleProperty("MinimumThumbHeight", typeof(int), null),
				new AppStyleProperty("HorizontalScrollBarArrowWidth", typeof(int), null),
				new AppStyleProperty("HorizontalScrollBarHeight", typeof(int), null),
				new AppStyleProperty("VerticalScrollBarArrowHeight", typeof(int), null),
				new AppStyleProperty("VerticalScrollBarWidth", typeof(int), null),
				new AppStyleProperty("ViewStyle", typeof(ScrollBarViewStyle), null),
			};
			sharedObjects.Add(scrollBar);

			sharedObjects.Add(new SharedObjectDefinition("ToolTip", typeof(Infragistics.Win.ToolTip)));

			SharedObjectDefinition dragDropIndicator = new SharedObjectDefinition("DragDropIndicatorManager", typeof(DragDropIndicatorManager));
			dragDropIndicator.CustomProperties = new AppStyleProperty[]
			{
				new AppStyleProperty("TopArrowImage", typeof(Image), null),
				new AppStyleProperty("BottomArrowImage", typeof(Image), null),
				new AppStyleProperty("LeftArrowImage", typeof(Image), null),
				new AppStyleProperty("RightArrowImage", typeof(Image), null),
				new AppStyleProperty("DropIndicatorColor", typeof(Color), null),
			};
			sharedObjects.Add(dragDropIndicator);

			SharedObjectDefinition editorWithText = new SharedObjectDefinition("EditorWithText", typeof(EditorWithText));
			editorWithText.CustomProperties = new AppStyleProperty[]
			{
				new AppStyleProperty(EditorWithText.AppStylingOverflowIndicatorImage, typeof(Image), null),
			};
			sharedObjects.Add(editorWithText);

			SharedObjectDefinition editorWithCombo = new SharedObjectDefinition("EditorWithCombo", typeof(EditorWithCombo));
			editorWithCombo.RelatedRoles = new string[] { "ValueList", "ValueListItem", "ComboValueListDropDown" };
			sharedObjects.Add(editorWithCombo);

			SharedObjectDefinition dateTimeEditor = new SharedObjectDefinition("DateTimeEditor", typeof(DateTimeEditor));
			dateTimeEditor.RelatedRoles = new string[] { "DotNetMonthDropDown", "DotNetMonthDropDownTitle", "MaskLiteralChar", "MaskPromptChar" };
			sharedObjects.Add(dateTimeEditor);

			sharedObjects.Add(new SharedObjectDefinition("FontNameEditor", typeof(FontNameEditor)));

			SharedObjectDefinition optionSetEditor = new SharedObjectDefinition("OptionSetEditor", typeof(OptionSetEditor));
			optionSetEditor.RelatedRoles = new string[] { "OptionSetEditorItem", "ValueListItem" };
			sharedObjects.Add(optionSetEditor);

			sharedObjects.Add(new SharedObjectDefinition("CheckEditor", typeof(CheckEditor)));
			sharedObjects.Add(new SharedObjectDefinition("RadioButtonEditor", typeof(RadioButtonEditor)));

			return sharedObjects.ToArray();
		}

		#endregion Shared objects

		#region Components

		// The component of each kind of standard control the inbox control styler styles, with
		// the control properties it sets from the style: the colors every control has, and the
		// properties of the kind the styler restores itself (InboxControlStyleSettings).
		private static readonly object[] InboxComponents = new object[]
		{
			ComponentRoleNames.Inbox_Button, typeof(Button), null,
			ComponentRoleNames.Inbox_CheckBox, typeof(CheckBox), null,
			ComponentRoleNames.Inbox_ComboBox, typeof(ComboBox), null,
			ComponentRoleNames.Inbox_Control, typeof(Control), null,
			ComponentRoleNames.Inbox_DateTimePicker, typeof(DateTimePicker), new string[] { "CalendarTitleForeColor", "CalendarTitleBackColor", "CalendarTrailingForeColor", "CalendarForeColor", "CalendarMonthBackground" },
			ComponentRoleNames.Inbox_Form, typeof(Form), null,
			ComponentRoleNames.Inbox_GroupBox, typeof(GroupBox), null,
			ComponentRoleNames.Inbox_Label, typeof(Label), null,
			ComponentRoleNames.Inbox_LinkLabel, typeof(LinkLabel), new string[] { "ActiveLinkColor", "DisabledLinkColor", "LinkColor", "VisitedLinkColor" },
			ComponentRoleNames.Inbox_ListBox, typeof(ListBox), null,
			ComponentRoleNames.Inbox_ListView, typeof(ListView), null,
			ComponentRoleNames.Inbox_MonthCalendar, typeof(MonthCalendar), new string[] { "TitleForeColor", "TitleBackColor", "TrailingForeColor" },
			ComponentRoleNames.Inbox_Panel, typeof(Panel), null,
			ComponentRoleNames.Inbox_PictureBox, typeof(PictureBox), null,
			ComponentRoleNames.Inbox_PropertyGrid, typeof(PropertyGrid), new string[] { "CommandsBackColor", "CommandsForeColor", "HelpBackColor", "HelpForeColor", "LineColor", "ViewBackColor", "ViewForeColor" },
			ComponentRoleNames.Inbox_RadioButton, typeof(RadioButton), null,
			ComponentRoleNames.Inbox_RichTextBox, typeof(RichTextBox), null,
			ComponentRoleNames.Inbox_SplitContainer, typeof(SplitContainer), null,
			ComponentRoleNames.Inbox_Splitter, typeof(Splitter), null,
			ComponentRoleNames.Inbox_TabControl, typeof(TabControl), null,
			ComponentRoleNames.Inbox_TextBox, typeof(TextBox), null,
			ComponentRoleNames.Inbox_TrackBar, typeof(TrackBar), null,
			ComponentRoleNames.Inbox_TreeView, typeof(TreeView), null,
			ComponentRoleNames.Inbox_UserControl, typeof(UserControl), null,
		};

		/// <summary>The components of the standard controls the inbox control styler styles.</summary>
		public override ComponentRoleDefinition[] GetComponents()
		{
			ComponentRoleDefinition[] components = new ComponentRoleDefinition[InboxComponents.Length / 3];

			for (int i = 0; i < components.Length; i++)
			{
				Type controlType = (Type)InboxComponents[3 * i + 1];
				List<AppStyleProperty> properties = new List<AppStyleProperty>();

				properties.Add(new AppStyleProperty("BackColor", typeof(Color), null));
				properties.Add(new AppStyleProperty("ForeColor", typeof(Color), null));

				string[] colorProperties = (string[])InboxComponents[3 * i + 2];

				if (null != colorProperties)
				{
					foreach (string name in colorProperties)
						properties.Add(new AppStyleProperty(name, typeof(Color), null));
				}

				if (controlType == typeof(Splitter))
					properties.Add(new AppStyleProperty("Size", typeof(Size), null));

				ComponentRoleDefinition component = new ComponentRoleDefinition((string)InboxComponents[3 * i], controlType);
				component.CustomProperties = properties.ToArray();
				components[i] = component;
			}

			return components;
		}

		#endregion Components
	}
}
