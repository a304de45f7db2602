using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// A component that applies the application style to the standard Windows Forms controls of a
	/// form. Each control it is given <see cref="InboxControlStyleSettings"/> for gets a component
	/// role named after the control's kind ("Inbox Button", "Inbox TextBox", ...); the style
	/// set's custom properties of that component are set on the control's properties of the same
	/// name. The default style library, style set and whether styling applies hold for every
	/// control whose settings leave them open.
	/// </summary>
	[ProvideProperty("StyleSettings", typeof(Control))]
	public class InboxControlStyler : Component, IExtenderProvider
	{
		private static readonly Dictionary<Type, string> ComponentRoleNamesByType = CreateComponentRoleNames();

		private Dictionary<Control, InboxControlStyleSettings> styleSettings = new Dictionary<Control, InboxControlStyleSettings>();
		private string defaultStyleLibraryName = string.Empty;
		private string defaultStyleSetName = string.Empty;
		private ApplyAppStyling applyAppStyling = ApplyAppStyling.Always;

		/// <summary>Creates a styler.</summary>
		public InboxControlStyler()
		{
		}

		/// <summary>Creates a styler and adds it to the container.</summary>
		public InboxControlStyler(IContainer container)
			: this()
		{
			if (null != container)
				container.Add(this);
		}

		/// <summary>The style library of the controls whose settings name none.</summary>
		[DefaultValue("")]
		public string DefaultStyleLibraryName
		{
			get { return this.defaultStyleLibraryName; }
			set
			{
				if (null == value)
					value = string.Empty;

				if (value == this.defaultStyleLibraryName)
					return;

				this.defaultStyleLibraryName = value;

				foreach (InboxControlStyleSettings settings in this.GetAllSettings())
					settings.VerifyComponentRoleStyleLibraryName();
			}
		}

		/// <summary>The style set of the controls whose settings name none.</summary>
		[DefaultValue("")]
		public string DefaultStyleSetName
		{
			get { return this.defaultStyleSetName; }
			set
			{
				if (null == value)
					value = string.Empty;

				if (value == this.defaultStyleSetName)
					return;

				this.defaultStyleSetName = value;

				foreach (InboxControlStyleSettings settings in this.GetAllSettings())
					settings.VerifyComponentRoleStyleSetName();
			}
		}

		/// <summary>Whether the style applies to the controls, or their settings decide.</summary>
		[DefaultValue(ApplyAppStyling.Always)]
		public ApplyAppStyling ApplyAppStyling
		{
			get { return this.applyAppStyling; }
			set
			{
				if (value == this.applyAppStyling)
					return;

				this.applyAppStyling = value;

				foreach (InboxControlStyleSettings settings in this.GetAllSettings())
					settings.VerifyComponentRoleEnabled();
			}
		}

		/// <summary>True while the styler is sited in a designer.</summary>
		internal bool IsDesignMode
		{
			get { return null != this.Site && this.Site.DesignMode; }
		}

		/// <summary>A control that styles itself (through its own component role) is not extended.</summary>
		public bool CanExtend(object extendee)
		{
			return extendee is Control && !(extendee is ISupportAppStyling);
		}

		/// <summary>The style settings of the control (default settings until some are set).</summary>
		public InboxControlStyleSettings GetStyleSettings(Control control)
		{
			InboxControlStyleSettings settings;

			if (null == control)
				return null;

			if (!this.styleSettings.TryGetValue(control, out settings))
			{
				settings = new InboxControlStyleSettings();
				this.SetStyleSettings(control, settings);
			}

			return settings;
		}

		/// <summary>
		/// Gives the control its style settings: the control gets its component role and the style
		/// is applied to it.
		/// </summary>
		public void SetStyleSettings(Control control, InboxControlStyleSettings settings)
		{
			if (null == control)
				throw new ArgumentNullException("control");

			InboxControlStyleSettings oldSettings;

			if (this.styleSettings.TryGetValue(control, out oldSettings))
			{
				if (object.ReferenceEquals(oldSettings, settings))
					return;

				this.styleSettings.Remove(control);
				control.Disposed -= new EventHandler(this.OnControlDisposed);
				oldSettings.Dispose();
			}

			if (null == settings)
				return;

			settings.Control = control;
			settings.InboxControlStyler = this;
			this.styleSettings.Add(control, settings);
			control.Disposed += new EventHandler(this.OnControlDisposed);

			settings.InitializeComponentRole(new InboxControlRole(settings, GetComponentRoleName(control)));
		}

		/// <summary>Releases the settings of every control.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (KeyValuePair<Control, InboxControlStyleSettings> pair in new List<KeyValuePair<Control, InboxControlStyleSettings>>(this.styleSettings))
				{
					pair.Key.Disposed -= new EventHandler(this.OnControlDisposed);
					pair.Value.Dispose();
				}

				this.styleSettings.Clear();
			}

			base.Dispose(disposing);
		}

		private void OnControlDisposed(object sender, EventArgs e)
		{
			Control control = (Control)sender;
			InboxControlStyleSettings settings;

			control.Disposed -= new EventHandler(this.OnControlDisposed);

			if (this.styleSettings.TryGetValue(control, out settings))
			{
				this.styleSettings.Remove(control);
				settings.Dispose();
			}
		}

		private List<InboxControlStyleSettings> GetAllSettings()
		{
			return new List<InboxControlStyleSettings>(this.styleSettings.Values);
		}

		/// <summary>The component role name of the nearest control class the styler knows.</summary>
		private static string GetComponentRoleName(Control control)
		{
			for (Type type = control.GetType(); null != type; type = type.BaseType)
			{
				string name;

				if (ComponentRoleNamesByType.TryGetValue(type, out name))
					return name;
			}

			return ComponentRoleNames.Inbox_Control;
		}

		private static Dictionary<Type, string> CreateComponentRoleNames()
		{
			Dictionary<Type, string> names = new Dictionary<Type, string>();

			names[typeof(Button)] = ComponentRoleNames.Inbox_Button;
			names[typeof(CheckBox)] = ComponentRoleNames.Inbox_CheckBox;
			names[typeof(ComboBox)] = ComponentRoleNames.Inbox_ComboBox;
			names[typeof(DateTimePicker)] = ComponentRoleNames.Inbox_DateTimePicker;
			names[typeof(Form)] = ComponentRoleNames.Inbox_Form;
			names[typeof(GroupBox)] = ComponentRoleNames.Inbox_GroupBox;
			names[typeof(Label)] = ComponentRoleNames.Inbox_Label;
			names[typeof(LinkLabel)] = ComponentRoleNames.Inbox_LinkLabel;
			names[typeof(ListBox)] = ComponentRoleNames.Inbox_ListBox;
			names[typeof(ListView)] = ComponentRoleNames.Inbox_ListView;
			names[typeof(MonthCalendar)] = ComponentRoleNames.Inbox_MonthCalendar;
			names[typeof(Panel)] = ComponentRoleNames.Inbox_Panel;
			names[typeof(PictureBox)] = ComponentRoleNames.Inbox_PictureBox;
			names[typeof(PropertyGrid)] = ComponentRoleNames.Inbox_PropertyGrid;
			names[typeof(RadioButton)] = ComponentRoleNames.Inbox_RadioButton;
			names[typeof(RichTextBox)] = ComponentRoleNames.Inbox_RichTextBox;
			names[typeof(SplitContainer)] = ComponentRoleNames.Inbox_SplitContainer;
			names[typeof(Splitter)] = ComponentRoleNames.Inbox_Splitter;
			names[typeof(TabControl)] = ComponentRoleNames.Inbox_TabControl;
			names[typeof(TextBox)] = ComponentRoleNames.Inbox_TextBox;
			names[typeof(TrackBar)] = ComponentRoleNames.Inbox_TrackBar;
			names[typeof(TreeView)] = ComponentRoleNames.Inbox_TreeView;
			names[typeof(UserControl)] = ComponentRoleNames.Inbox_UserControl;

			return names;
		}
	}
}
