using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A button that keeps a checked state: a click checks or unchecks it. A state button in an
	/// <see cref="OptionSet"/> unchecks the other buttons of the set when it is checked.
	/// </summary>
	[Serializable]
	public class StateButtonTool : ButtonTool, ISerializable
	{
		#region Member Variables

		// The values read while deserializing, applied in Initialize when the shared props can
		// be reached.
		private bool serializedChecked;
		private string serializedOptionSetKey;
		private StateButtonMenuDisplayStyle serializedMenuDisplayStyle = StateButtonMenuDisplayStyle.UseToolSetting;
		private StateButtonToolbarDisplayStyle serializedToolbarDisplayStyle = StateButtonToolbarDisplayStyle.Button;
		private bool hasSerializedValues;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Creates a state button with the key.
		/// </summary>
		public StateButtonTool(string key)
			: base(key)
		{
		}

		/// <summary>
		/// Creates a state button with the key, in the option set with the key.
		/// </summary>
		public StateButtonTool(string key, string optionSetKey)
			: base(key)
		{
			this.ExtraSharedProps.optionSetKey = optionSetKey;
		}

		/// <summary>
		/// Creates a state button from its serialized values.
		/// </summary>
		protected StateButtonTool(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			SerializationInfoEnumerator e = info.GetEnumerator();

			while (e.MoveNext())
			{
				SerializationEntry entry = e.Current;

				switch (entry.Name)
				{
					case "Checked":
						this.serializedChecked = (bool)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(bool), false);
						this.hasSerializedValues = true;
						break;
					case "OptionSetKey":
						this.serializedOptionSetKey = (string)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(string), null);
						this.hasSerializedValues = true;
						break;
					case "MenuDisplayStyle":
						this.serializedMenuDisplayStyle = (StateButtonMenuDisplayStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(StateButtonMenuDisplayStyle), this.serializedMenuDisplayStyle);
						this.hasSerializedValues = true;
						break;
					case "ToolbarDisplayStyle":
						this.serializedToolbarDisplayStyle = (StateButtonToolbarDisplayStyle)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(StateButtonToolbarDisplayStyle), this.serializedToolbarDisplayStyle);
						this.hasSerializedValues = true;
						break;
				}
			}
		}

		#endregion // Constructors

		#region ISerializable

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			if (!this.IsRootTool)
				return;

			if (this.Checked)
				info.AddValue("Checked", true);

			if (!string.IsNullOrEmpty(this.OptionSetKey))
				info.AddValue("OptionSetKey", this.OptionSetKey);

			if (this.MenuDisplayStyle != StateButtonMenuDisplayStyle.UseToolSetting)
				info.AddValue("MenuDisplayStyle", this.MenuDisplayStyle);

			if (this.ToolbarDisplayStyle != StateButtonToolbarDisplayStyle.Button)
				info.AddValue("ToolbarDisplayStyle", this.ToolbarDisplayStyle);
		}

		#endregion // ISerializable

		#region Properties

		/// <summary>
		/// Whether the button is checked. Checking a button of an option set unchecks the other
		/// buttons of the set; the checked button of a set that does not allow all up cannot be
		/// unchecked.
		/// </summary>
		[LocalizedDescription("LD_StateButtonTool_P_Checked")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(false)]
		public bool Checked
		{
			get { return this.CheckedInternal; }
			set
			{
				if (value == this.CheckedInternal)
					return;

				OptionSet optionSet = this.OptionSet;

				if (!value && optionSet != null && !optionSet.AllowAllUp)
					return;

				this.SetCheckedInternal(value);

				if (value && optionSet != null)
					optionSet.OnToolChecked(this);
			}
		}

		internal bool CheckedInternal
		{
			get { return this.ExtraSharedProps.isChecked; }
		}

		internal void SetCheckedInternal(bool value)
		{
			ExtraStateButtonSharedProps esp = this.ExtraSharedProps;

			if (esp.isChecked == value)
				return;

			esp.isChecked = value;
			this.CallNotifyPropChange(PropertyIds.Checked);
		}

		/// <summary>
		/// The key of the option set the button belongs to, or null.
		/// </summary>
		[LocalizedDescription("LD_StateButtonTool_P_OptionSetKey")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(null)]
		public string OptionSetKey
		{
			get { return this.ExtraSharedProps.optionSetKey; }
			set
			{
				if (value == this.OptionSetKey)
					return;

				this.VerifyCanBeModified();

				this.LeaveOptionSet();
				this.ExtraSharedProps.optionSetKey = value;
				this.JoinOptionSet();

				this.CallNotifyPropChange(PropertyIds.OptionSetKey);
			}
		}

		/// <summary>
		/// The option set named by <see cref="OptionSetKey"/> in the manager's option sets, or null.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public OptionSet OptionSet
		{
			get
			{
				string key = this.OptionSetKey;
				UltraToolbarsManager toolbarsManager = this.ToolbarsManager;

				if (string.IsNullOrEmpty(key) || toolbarsManager == null || !toolbarsManager.OptionSets.Exists(key))
					return null;

				return toolbarsManager.OptionSets[key];
			}
		}

		/// <summary>
		/// How the button shows its checked state on a menu.
		/// </summary>
		[LocalizedDescription("LD_StateButtonTool_P_MenuDisplayStyle")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(StateButtonMenuDisplayStyle.UseToolSetting)]
		public StateButtonMenuDisplayStyle MenuDisplayStyle
		{
			get { return this.ExtraSharedProps.menuDisplayStyle; }
			set
			{
				if (value == this.MenuDisplayStyle)
					return;

				this.VerifyCanBeModified();
				this.ExtraSharedProps.menuDisplayStyle = value;
				this.CallNotifyPropChange(PropertyIds.MenuDisplayStyle);
			}
		}

		/// <summary>
		/// How the button shows its checked state on a toolbar.
		/// </summary>
		[LocalizedDescription("LD_StateButtonTool_P_ToolbarDisplayStyle")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(StateButtonToolbarDisplayStyle.Button)]
		public StateButtonToolbarDisplayStyle ToolbarDisplayStyle
		{
			get { return this.ExtraSharedProps.toolbarDisplayStyle; }
			set
			{
				if (value == this.ToolbarDisplayStyle)
					return;

				this.VerifyCanBeModified();
				this.ExtraSharedProps.toolbarDisplayStyle = value;
				this.CallNotifyPropChange(PropertyIds.ToolbarDisplayStyle);
			}
		}

		#endregion // Properties

		#region Option set membership

		private void JoinOptionSet()
		{
			OptionSet optionSet = this.OptionSet;
			StateButtonTool rootTool = this.SharedProps.RootTool as StateButtonTool;

			if (optionSet != null && rootTool != null)
				optionSet.AddTool(rootTool);
		}

		private void LeaveOptionSet()
		{
			OptionSet optionSet = this.OptionSet;
			StateButtonTool rootTool = this.SharedProps.RootTool as StateButtonTool;

			if (optionSet != null && rootTool != null)
				optionSet.Tools.Remove(rootTool);
		}

		#endregion // Option set membership

		#region Base Class Overrides

		protected override int ExtraSharedPropsCount
		{
			get { return base.ExtraSharedPropsCount + 1; }
		}

		protected internal override void Initialize(ToolsCollectionBase parentCollection)
		{
			base.Initialize(parentCollection);

			if (this.hasSerializedValues)
			{
				ExtraStateButtonSharedProps esp = this.ExtraSharedProps;
				esp.isChecked = this.serializedChecked;
				esp.optionSetKey = this.serializedOptionSetKey;
				esp.menuDisplayStyle = this.serializedMenuDisplayStyle;
				esp.toolbarDisplayStyle = this.serializedToolbarDisplayStyle;
				this.hasSerializedValues = false;
			}

			// A root tool joins the option set its key names.
			if (this.IsRootTool)
				this.JoinOptionSet();
		}

		protected internal override void InitializeFrom(ToolBase sourceTool, bool cloneNewInstance)
		{
			base.InitializeFrom(sourceTool, cloneNewInstance);

			StateButtonTool source = sourceTool as StateButtonTool;
			if (source == null || cloneNewInstance)
				return;

			ExtraStateButtonSharedProps esp = this.ExtraSharedProps;
			esp.isChecked = source.CheckedInternal;
			esp.optionSetKey = source.OptionSetKey;
			esp.menuDisplayStyle = source.MenuDisplayStyle;
			esp.toolbarDisplayStyle = source.ToolbarDisplayStyle;
		}

		protected internal override ToolBase Clone(bool cloneNewInstance)
		{
			StateButtonTool newTool = new StateButtonTool(this.Key);
			newTool.InitializeFrom(this, cloneNewInstance);
			return newTool;
		}

		/// <summary>
		/// A click checks or unchecks the button before the ToolClick event is raised, so the
		/// event's handlers read the new state.
		/// </summary>
		protected internal override void OnToolClick()
		{
			if (!(this.IsMdiMergeTool && this.UnderlyingToolRaw != null))
				this.Checked = !this.Checked;

			base.OnToolClick();
		}

		protected internal override AccessibleStates AccessibleState
		{
			get
			{
				AccessibleStates state = base.AccessibleState;

				if (this.CheckedInternal)
					state |= AccessibleStates.Checked;

				return state;
			}
		}

		protected override AccessibleRole DefaultAccessibleRole
		{
			get { return this.OptionSetKey != null ? AccessibleRole.RadioButton : AccessibleRole.CheckButton; }
		}

		public override void Reset()
		{
			base.Reset();

			this.Checked = false;
			this.MenuDisplayStyle = StateButtonMenuDisplayStyle.UseToolSetting;
			this.ToolbarDisplayStyle = StateButtonToolbarDisplayStyle.Button;
		}

		#endregion // Base Class Overrides

		#region ExtraSharedProps

		private ExtraStateButtonSharedProps ExtraSharedProps
		{
			get
			{
				ExtraStateButtonSharedProps esp = this.GetExtraSharedProps(base.ExtraSharedPropsCount) as ExtraStateButtonSharedProps;

				if (esp == null)
				{
					esp = new ExtraStateButtonSharedProps();
					this.SetExtraSharedProps(esp, base.ExtraSharedPropsCount);
				}

				return esp;
			}
		}

		/// <summary>
		/// The state that all instances of the tool share.
		/// </summary>
		private class ExtraStateButtonSharedProps : SubObjectBase
		{
			internal bool isChecked;
			internal string optionSetKey;
			internal StateButtonMenuDisplayStyle menuDisplayStyle = StateButtonMenuDisplayStyle.UseToolSetting;
			internal StateButtonToolbarDisplayStyle toolbarDisplayStyle = StateButtonToolbarDisplayStyle.Button;
		}

		#endregion // ExtraSharedProps
	}
}
