/*
 * Holds a progress range and position as a toolbar editor tool and shows them through a progress
 * bar editor that is created lazily. The Minimum, Maximum and Value setters keep minimum no
 * greater than maximum and keep value inside that range. Value raises a property change only when
 * the clamped result differs from the stored value. Serialization writes only fields that differ
 * from their defaults, and the deserializing constructor reads them straight back into the fields.
 * Clone builds a tool with the same key and copies range and value through InitializeFrom, while
 * OnDispose releases the editor.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinProgressBar;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A tool that shows a progress bar: its <see cref="Value"/> between <see cref="Minimum"/> and
	/// <see cref="Maximum"/>.
	/// </summary>
	[Serializable]
	public class ProgressBarTool : EditorToolBase
	{
		private const int DefaultMinimumExtent = 100;

		private ProgressBarEditor editor;
		private int minimum;
		private int maximum = 100;
		private int value;

		/// <summary>
		/// Creates a progress bar tool with the key.
		/// </summary>
		public ProgressBarTool(string key)
			: base(key)
		{
		}

		/// <summary>
		/// Creates the tool from its serialized values.
		/// </summary>
		protected ProgressBarTool(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// Entries missing from the stream leave the field initializers (0, 100, 0) in place,
			// which matches what GetObjectData omits.
			foreach (SerializationEntry entry in info)
			{
				switch (entry.Name)
				{
					case "Minimum":
						this.minimum = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.minimum);
						break;
					case "Maximum":
						this.maximum = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.maximum);
						break;
					case "Value":
						this.value = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(int), this.value);
						break;
				}
			}
		}

		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);

			// A value equal to its default is not written, because the constructor already falls
			// back to that default.
			if (this.minimum != 0)
				info.AddValue("Minimum", this.minimum);

			if (this.maximum != 100)
				info.AddValue("Maximum", this.maximum);

			if (this.value != 0)
				info.AddValue("Value", this.value);
		}

		#region Properties

		/// <summary>The value at the start of the bar.</summary>
		[DefaultValue(0)]
		public int Minimum
		{
			get { return this.minimum; }
			set
			{
				this.minimum = value;
				// Raising minimum above maximum pulls maximum up with it: on a 0..100 range,
				// Minimum = 150 gives 150..150.
				this.maximum = Math.Max(this.maximum, value);
				// Reassigning Value clamps the current value into the new range; in the example
				// above, a value of 40 becomes 150 and a change notification is raised.
				this.Value = this.value;
			}
		}

		/// <summary>The value at the end of the bar.</summary>
		[DefaultValue(100)]
		public int Maximum
		{
			get { return this.maximum; }
			set
			{
				this.maximum = value;
				// This mirrors Minimum: on a 0..100 range, Maximum = -10 gives -10..-10.
				this.minimum = Math.Min(this.minimum, value);
				this.Value = this.value;
			}
		}

		/// <summary>
		/// The progress shown, kept between <see cref="Minimum"/> and <see cref="Maximum"/>.
		/// </summary>
		[DefaultValue(0)]
		public int Value
		{
			get { return this.value; }
			set
			{
				// The value is clamped into the range: on 0..100, 250 becomes 100 and -5 becomes
				// 0.
				int newValue = Math.Max(this.minimum, Math.Min(this.maximum, value));

				// Returning here avoids a notification when clamping leaves the stored value
				// unchanged.
				if (newValue == this.value)
					return;

				this.value = newValue;
				this.CallNotifyPropChange(PropertyIds.Value);
			}
		}

		protected internal override EmbeddableEditorBase Editor
		{
			get
			{
				// The editor is created on first use and kept until OnDispose.
				if (this.editor == null)
					this.editor = new ProgressBarEditor();

				return this.editor;
			}
		}

		protected internal override object EditValue
		{
			get { return this.value; }
			// Convert.ToInt32 turns null into 0 and throws for values it cannot convert; the
			// result then goes through Value's clamping.
			set { this.Value = Convert.ToInt32(value); }
		}

		protected internal override Type EditType
		{
			get { return typeof(int); }
		}

		protected override bool CanEditorDisplayVertical
		{
			get { return false; }
		}

		protected override int MinimumEditorExtent
		{
			get { return DefaultMinimumExtent; }
		}

		protected override AccessibleRole DefaultAccessibleRole
		{
			get { return AccessibleRole.ProgressBar; }
		}

		protected override string DefaultAction
		{
			get { return string.Empty; }
		}

		public override UIRole UIRoleOnMenus
		{
			get { return this.ToolbarsManager != null ? StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.MenuItemProgressBar) : null; }
		}

		public override UIRole UIRoleOnRibbonGroups
		{
			get { return this.ToolbarsManager != null ? StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.RibbonGroupItemProgressBar) : null; }
		}

		public override UIRole UIRoleOnToolbars
		{
			get { return this.ToolbarsManager != null ? StyleUtils.GetRole(this.ToolbarsManager, StyleUtils.Role.ToolbarItemProgressBar) : null; }
		}

		#endregion // Properties

		#region Methods

		protected internal override ToolBase Clone(bool cloneNewInstance)
		{
			ProgressBarTool newTool = new ProgressBarTool(this.Key);
			newTool.InitializeFrom(this, cloneNewInstance);
			return newTool;
		}

		protected internal override void InitializeFrom(ToolBase sourceTool, bool cloneNewInstance)
		{
			base.InitializeFrom(sourceTool, cloneNewInstance);

			ProgressBarTool source = sourceTool as ProgressBarTool;
			if (source == null)
				return;

			// The fields are copied directly rather than through the setters, so there is no
			// clamping and no change notification.
			this.minimum = source.minimum;
			this.maximum = source.maximum;
			this.value = source.value;
		}

		protected override void OnDispose()
		{
			if (this.editor != null)
			{
				this.editor.Dispose();
				// Clearing the field stops a repeated OnDispose from disposing the same editor
				// twice.
				this.editor = null;
			}

			base.OnDispose();
		}

		#endregion // Methods
	}
}
