using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// The settings a popup menu tool uses: each value comes from the tool's own
	/// <see cref="MenuSettings"/>, else from the manager's menu settings, else from the default.
	/// </summary>
	public class MenuSettingsResolved
	{
		#region Constants

		// The width of a menu's side strip and the padding around its image.
		private const int DefaultSideStripWidth = 24;
		private const int DefaultSideStripImagePadding = 2;

		#endregion // Constants

		#region Member Variables

		private PopupMenuTool owningTool;

		#endregion // Member Variables

		#region Constructor

		internal MenuSettingsResolved(PopupMenuTool owningTool)
		{
			this.owningTool = owningTool;
		}

		#endregion // Constructor

		#region Owner

		internal PopupMenuTool OwningTool
		{
			get { return this.owningTool; }
		}

		internal void InitializeOwningTool(PopupMenuTool owningTool)
		{
			this.owningTool = owningTool;
		}

		private MenuSettings ToolSettings
		{
			get { return this.owningTool != null ? this.owningTool.Settings : null; }
		}

		private MenuSettings ManagerSettings
		{
			get
			{
				UltraToolbarsManager toolbarsManager = this.owningTool != null ? this.owningTool.ToolbarsManager : null;
				return toolbarsManager != null ? toolbarsManager.MenuSettings : null;
			}
		}

		#endregion // Owner

		#region Resolved values

		/// <summary>
		/// How the menu's tools show their images and captions.
		/// </summary>
		public ToolDisplayStyle ToolDisplayStyleResolved
		{
			get
			{
				MenuSettings settings = this.ToolSettings;
				if (settings != null && settings.ToolDisplayStyle != ToolDisplayStyle.Default)
					return settings.ToolDisplayStyle;

				settings = this.ManagerSettings;
				if (settings != null && settings.ToolDisplayStyle != ToolDisplayStyle.Default)
					return settings.ToolDisplayStyle;

				return ToolDisplayStyle.DefaultForToolType;
			}
		}

		/// <summary>
		/// Whether the menu shows its tools' large images.
		/// </summary>
		public bool UseLargeImagesResolved
		{
			get { return this.ResolveDefaultableBoolean(s => s.UseLargeImages, false); }
		}

		/// <summary>
		/// Whether the menu's tools show tooltips.
		/// </summary>
		public bool ShowToolTipsResolved
		{
			get { return this.ResolveDefaultableBoolean(s => s.ShowToolTips, true); }
		}

		/// <summary>
		/// The tooltip setting of the menu with a setting of its container between the tool's
		/// and the manager's; Default when none of them sets it.
		/// </summary>
		internal DefaultableBoolean ShowToolTipsResolvedHelper(DefaultableBoolean containerShowToolTips)
		{
			MenuSettings settings = this.ToolSettings;
			if (settings != null && settings.ShowToolTips != DefaultableBoolean.Default)
				return settings.ShowToolTips;

			if (containerShowToolTips != DefaultableBoolean.Default)
				return containerShowToolTips;

			settings = this.ManagerSettings;
			return settings != null ? settings.ShowToolTips : DefaultableBoolean.Default;
		}

		/// <summary>
		/// How the menu shows its label tools.
		/// </summary>
		public LabelMenuDisplayStyle LabelDisplayStyleResolved
		{
			get
			{
				MenuSettings settings = this.ToolSettings;
				if (settings != null && settings.LabelDisplayStyle != LabelMenuDisplayStyle.Default)
					return settings.LabelDisplayStyle;

				settings = this.ManagerSettings;
				if (settings != null && settings.LabelDisplayStyle != LabelMenuDisplayStyle.Default)
					return settings.LabelDisplayStyle;

				return LabelMenuDisplayStyle.Standard;
			}
		}

		/// <summary>
		/// How the menu drops down: as a menu of items.
		/// </summary>
		public PopupStyle PopupStyleResolved
		{
			get { return PopupStyle.Menu; }
		}

		/// <summary>
		/// How the menu drops down where its exclusion rectangle spans monitors.
		/// </summary>
		public MultiMonitorDropDownBehavior MultiMonitorDropDownBehaviorResolved
		{
			get { return MultiMonitorDropDownBehavior.Default; }
		}

		/// <summary>
		/// Whether the menu shows a side strip: the tool's menu settings give it an appearance.
		/// </summary>
		public bool IsSideStripVisibleResolved
		{
			get
			{
				MenuSettings settings = this.ToolSettings;
				return settings != null && settings.HasSideStripAppearance;
			}
		}

		/// <summary>
		/// The text of the menu's side strip: the menu's caption.
		/// </summary>
		public string SideStripTextResolved
		{
			get { return this.owningTool != null ? this.owningTool.CaptionResolved : null; }
		}

		/// <summary>
		/// The width of the menu's side strip.
		/// </summary>
		public int SideStripWidthResolved
		{
			get { return DefaultSideStripWidth; }
		}

		/// <summary>
		/// The padding around the image of the menu's side strip.
		/// </summary>
		public int SideStripImagePaddingResolved
		{
			get { return DefaultSideStripImagePadding; }
		}

		#endregion // Resolved values

		#region Methods

		private bool ResolveDefaultableBoolean(Func<MenuSettings, DefaultableBoolean> setting, bool defaultValue)
		{
			MenuSettings settings = this.ToolSettings;
			if (settings != null && setting(settings) != DefaultableBoolean.Default)
				return setting(settings) == DefaultableBoolean.True;

			settings = this.ManagerSettings;
			if (settings != null && setting(settings) != DefaultableBoolean.Default)
				return setting(settings) == DefaultableBoolean.True;

			return defaultValue;
		}

		#endregion // Methods
	}
}
