/*
 * Holds window settings as one sub-object that the property grid shows as expandable: caption,
 * accept and cancel buttons, border style, scaling, size limits, opacity, icon, box buttons and
 * validation mode. Every setter except Tag's compares the new value with the stored one and
 * returns early when they are equal. Otherwise it stores the value and passes that property's
 * RowEditTemplateDialogSettingsPropertyIds value to NotifyPropChange, so only real changes are
 * reported. MaximumSize and MinimumSize have no DefaultValue attribute and use ShouldSerialize and
 * Reset methods instead.
 */
using Infragistics.Shared;
using System.ComponentModel;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;
namespace Infragistics.Win.UltraWinGrid
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class RowEditTemplateDialogSettings : SubObjectBase
	{
		/// <summary>
		/// Starts as null, which matches the DefaultValue(null) on Caption.
		/// </summary>
		private string caption;
        private IButtonControl acceptButton;
        private IButtonControl cancelButton;
		/// <summary>
		/// Starts as false, which matches the DefaultValue(false) on ControlBox.
		/// </summary>
		private bool controlBox;
		private Icon icon;
		/// <summary>
		/// Equals the field initializer below and the DefaultValue attribute on FormBorderStyle. If
		/// the three stop matching, the designer no longer treats FixedDialog as the unchanged
		/// value.
		/// </summary>
		private const FormBorderStyle DEFAULT_FORMBORDERSTYLE = FormBorderStyle.FixedDialog;
		private FormBorderStyle formBorderStyle = FormBorderStyle.FixedDialog;
		private AutoScaleMode autoScaleMode = AutoScaleMode.Font;
		private bool maximizeBox = true;
		/// <summary>
		/// Size.Empty is (0,0) and means no limit is set. ShouldSerializeMaximumSize and
		/// ResetMaximumSize both test against this value.
		/// </summary>
		private Size maximumSize = Size.Empty;
		private bool minimizeBox = true;
		private Size minimumSize = Size.Empty;
		/// <summary>
		/// A value of 1.0 means fully opaque.
		/// </summary>
		private double opacity = 1.0;
		private bool showIcon = true;
		/// <summary>
		/// Equals the field initializer below and the DefaultValue attribute on AutoValidate, in
		/// the same way as DEFAULT_FORMBORDERSTYLE.
		/// </summary>
		private const AutoValidate DEFAULT_AUTOVALIDATE = AutoValidate.EnablePreventFocusChange;
		private AutoValidate autoValidate = AutoValidate.EnablePreventFocusChange;
		/// <summary>
		/// The constructor is internal, so only code in this assembly can create instances.
		/// </summary>
		internal RowEditTemplateDialogSettings()
		{
		}
		[DefaultValue(null), LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraGridRowEditTemplateDialogSettings_P_AcceptButton")]
        public IButtonControl AcceptButton
		{
			get
			{
				return this.acceptButton;
			}
			set
			{
				// The comparison is by reference, so assigning the same button instance again
				// raises no notification.
				if (this.acceptButton == value)
				{
					return;
				}
				this.acceptButton = value;
                this.NotifyPropChange(RowEditTemplateDialogSettingsPropertyIds.AcceptButton);
			}
		}
		[DefaultValue(AutoScaleMode.Font), LocalizedCategory("LC_Layout"), LocalizedDescription("LD_UltraGridRowEditTemplateDialogSettings_P_AutoScaleMode")]
		public AutoScaleMode AutoScaleMode
		{
			get
			{
				return this.autoScaleMode;
			}
			set
			{
				if (this.autoScaleMode == value)
				{
					return;
				}
				this.autoScaleMode = value;
				this.NotifyPropChange(RowEditTemplateDialogSettingsPropertyIds.AutoScaleMode);
			}
		}
		[DefaultValue(AutoValidate.EnablePreventFocusChange), LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraGridRowEditTemplateDialogSettings_P_AutoValidate")]
		public AutoValidate AutoValidate
		{
			get
			{
				return this.autoValidate;
			}
			set
			{
				if (this.autoValidate == value)
				{
					return;
				}
				this.autoValidate = value;
                this.NotifyPropChange(RowEditTemplateDialogSettingsPropertyIds.AutoValidate);
			}
		}
		[DefaultValue(null), LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraGridRowEditTemplateDialogSettings_P_CancelButton")]
		public IButtonControl CancelButton
		{
			get
			{
				return this.cancelButton;
			}
			set
			{
				if (this.cancelButton == value)
				{
					return;
				}
				this.cancelButton = value;
                this.NotifyPropChange(RowEditTemplateDialogSettingsPropertyIds.CancelButton);
			}
		}
		[DefaultValue(null), LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraGridRowEditTemplateDialogSettings_P_Caption")]
		public string Caption
		{
			get
			{
				return this.caption;
			}
			set
			{
				// String == compares the text, so assigning an equal string raises no
				// notification. A null value and an empty string count as different.
				if (this.caption == value)
				{
					return;
				}
				this.caption = value;
                this.NotifyPropChange(RowEditTemplateDialogSettingsPropertyIds.Caption);
			}
		}
		[DefaultValue(false), LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraGridRowEditTemplateDialogSettings_P_ControlBox")]
		public bool ControlBox
		{
			get
			{
				return this.controlBox;
			}
			set
			{
				if (this.controlBox == value)
				{
					return;
				}
				this.controlBox = value;
                this.NotifyPropChange(RowEditTemplateDialogSettingsPropertyIds.ControlBox);
			}
		}
		[DefaultValue(FormBorderStyle.FixedDialog), LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraGridRowEditTemplateDialogSettings_P_FormBorderStyle")]
		public FormBorderStyle FormBorderStyle
		{
			get
			{
				return this.formBorderStyle;
			}
			set
			{
				if (this.formBorderStyle == value)
				{
					return;
				}
				this.formBorderStyle = value;
                this.NotifyPropChange(RowEditTemplateDialogSettingsPropertyIds.FormBorderStyle);
			}
		}
		[DefaultValue(null), LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraGridRowEditTemplateDialogSettings_P_Icon")]
		public Icon Icon
		{
			get
			{
				return this.icon;
			}
			set
			{
				// Icon is compared by reference, so a separate Icon object with the same image
				// still raises a notification.
				if (this.icon == value)
				{
					return;
				}
				this.icon = value;
                this.NotifyPropChange(RowEditTemplateDialogSettingsPropertyIds.Icon);
			}
		}
		[DefaultValue(true), LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraGridRowEditTemplateDialogSettings_P_MaximizeBox")]
		public bool MaximizeBox
		{
			get
			{
				return this.maximizeBox;
			}
			set
			{
				if (this.maximizeBox == value)
				{
					return;
				}
				this.maximizeBox = value;
                this.NotifyPropChange(RowEditTemplateDialogSettingsPropertyIds.MaximizeBox);
			}
		}
		/// <summary>
		/// A Size can't be an attribute argument, so the designer finds ShouldSerializeMaximumSize
		/// and ResetMaximumSize by name instead.
		/// </summary>
		[LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraGridRowEditTemplateDialogSettings_P_MaximumSize")]
		public Size MaximumSize
		{
			get
			{
				return this.maximumSize;
			}
			set
			{
				if (this.maximumSize == value)
				{
					return;
				}
				this.maximumSize = value;
                this.NotifyPropChange(RowEditTemplateDialogSettingsPropertyIds.MaximumSize);
			}
		}
		/// <summary>
		/// Returns false for (0,0), so nothing is written out. Returns true for a size such as
		/// (800,600).
		/// </summary>
		protected bool ShouldSerializeMaximumSize()
		{
			return this.maximumSize != Size.Empty;
		}
		public void ResetMaximumSize()
		{
			// Runs through the setter, so a notification is raised only if a size had been set.
			this.MaximumSize = Size.Empty;
		}
		[DefaultValue(true), LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraGridRowEditTemplateDialogSettings_P_MinimizeBox")]
		public bool MinimizeBox
		{
			get
			{
				return this.minimizeBox;
			}
			set
			{
				if (this.minimizeBox == value)
				{
					return;
				}
				this.minimizeBox = value;
                this.NotifyPropChange(RowEditTemplateDialogSettingsPropertyIds.MinimizeBox);
			}
		}
		[LocalizedCategory("LC_Behavior"), LocalizedDescription("LD_UltraGridRowEditTemplateDialogSettings_P_MinimumSize")]
		public Size MinimumSize
		{
			get
			{
				return this.minimumSize;
			}
			set
			{
				if (this.minimumSize == value)
				{
					return;
				}
				this.minimumSize = value;
                this.NotifyPropChange(RowEditTemplateDialogSettingsPropertyIds.MinimumSize);
			}
		}
		/// <summary>
		/// Follows the same rule as ShouldSerializeMaximumSize: it is true only when the size is
		/// not (0,0).
		/// </summary>
		protected bool ShouldSerializeMinimumSize()
		{
			return this.minimumSize != Size.Empty;
		}
		public void ResetMinimumSize()
		{
			// Runs through the setter, so a notification is raised only when the value actually
			// changes.
			this.MinimumSize = Size.Empty;
		}
		/// <summary>
		/// OpacityConverter handles how the double is shown and edited in the property grid.
		/// </summary>
		[DefaultValue(1.0), LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraGridRowEditTemplateDialogSettings_P_Opacity"), TypeConverter(typeof(OpacityConverter))]
		public double Opacity
		{
			get
			{
				return this.opacity;
			}
			set
			{
				// The comparison is exact, so even a tiny difference in the double raises a
				// notification.
				if (this.opacity == value)
				{
					return;
				}
				this.opacity = value;
                this.NotifyPropChange(RowEditTemplateDialogSettingsPropertyIds.Opacity);
			}
		}
		[DefaultValue(true), LocalizedCategory("LC_Appearance"), LocalizedDescription("LD_UltraGridRowEditTemplateDialogSettings_P_ShowIcon")]
		public bool ShowIcon
		{
			get
			{
				return this.showIcon;
			}
			set
			{
				if (this.showIcon == value)
				{
					return;
				}
				this.showIcon = value;
                this.NotifyPropChange(RowEditTemplateDialogSettingsPropertyIds.ShowIcon);
			}
		}
		/// <summary>
		/// Only the attributes differ from the base property; they hide Tag from browsing. The
		/// getter and setter pass straight through to base.Tag.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public override object Tag
		{
			get
			{
				return base.Tag;
			}
			set
			{
				base.Tag = value;
			}
		}
		public override string ToString()
		{
			// Returning an empty string means no text appears beside this expandable property's
			// name in the property grid.
			return string.Empty;
		}
	}
}
