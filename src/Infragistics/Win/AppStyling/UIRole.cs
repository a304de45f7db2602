using System;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// A named role of the application style (a kind of element: a button, a header, a scroll bar
	/// track, ...). Its style manager merges what the style sets give the role and its parent roles
	/// into one <see cref="StyleInfo"/>; the elements resolve their appearance and role properties
	/// through it. The unnamed role is empty and resolves nothing.
	/// </summary>
	public class UIRole
	{
		private string name;
		private StyleManager manager;
		private StyleInfo styleInfo;
		private bool hasRoleSpecificAppearance;
		private int styleVersion;

		internal UIRole(string name, StyleManager manager)
		{
			this.name = name;
			this.manager = manager;
		}

		/// <summary>The name of the role.</summary>
		public string Name
		{
			get { return this.name; }
		}

		/// <summary>True for the unnamed role, which resolves nothing.</summary>
		public bool IsEmpty
		{
			get { return string.IsNullOrEmpty(this.name); }
		}

		internal StyleInfo StyleInfo
		{
			get
			{
				// The manager keeps its roles across style changes: the style is merged again
				// when the manager's style version has moved since the last merge.
				if (this.styleInfo == null || (this.manager != null && this.styleVersion != this.manager.StyleVersion))
				{
					this.styleInfo = this.manager != null ? (this.manager.CreateStyleInfo(this) ?? StyleInfo.Empty) : StyleInfo.Empty;
					if (this.manager != null)
						this.styleVersion = this.manager.StyleVersion;
				}
				return this.styleInfo;
			}
		}

		/// <summary>
		/// True when a style set gives this role itself (not only its parent roles) an appearance
		/// in some state; the style manager sets it as it merges the role's style.
		/// </summary>
		internal bool HasRoleSpecificAppearance
		{
			get { return this.hasRoleSpecificAppearance; }
			set { this.hasRoleSpecificAppearance = value; }
		}

		/// <summary>
		/// True when the role was handed out by the style manager the component resolves to now,
		/// so that a cached role is still current for the component.
		/// </summary>
		internal bool UsesSameStyleInfo(ComponentRole componentRole)
		{
			return componentRole != null && this.manager == componentRole.StyleManager;
		}

		/// <summary>Drops the merged style so that it is merged again on next use.</summary>
		internal void ClearCachedStyleInfo()
		{
			this.styleInfo = null;
		}

		/// <summary>
		/// Resolves, of the requested properties, only those among the given ones, and clears their bits from the
		/// requested properties as they are resolved.
		/// </summary>
		public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state, AppearancePropFlags propsToResolve)
		{
			AppearancePropFlags props = requestedProps & propsToResolve;
			this.ResolveAppearance(ref appearance, ref props, state);
			requestedProps = ( requestedProps & ~propsToResolve ) | props;
		}

		/// <summary>
		/// Merges into the appearance the requested properties the style gives the role in the
		/// state, and clears their bits from the requested properties.
		/// </summary>
		public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, RoleState state)
		{
			if (requestedProps == 0 || this.IsEmpty)
				return;

			StateInfo stateInfo = this.StyleInfo.GetState(state);
			if (stateInfo == null || stateInfo.AppearanceFlags == 0)
				return;

			AppearanceData source = stateInfo.GetAppearance();
			AppearanceData.Merge(ref appearance, ref source, ref requestedProps);
		}

		/// <summary>True if the style gives the role an appearance in the state.</summary>
		public bool HasAppearance(RoleState state)
		{
			StateInfo stateInfo = this.IsEmpty ? null : this.StyleInfo.GetState(state);
			return stateInfo != null && stateInfo.AppearanceFlags != 0;
		}

		/// <summary>True if the style sets the appearance property for the role in the state.</summary>
		public bool HasAppearancePropertyBeenSet(RoleState state, AppearancePropFlags property)
		{
			StateInfo stateInfo = this.IsEmpty ? null : this.StyleInfo.GetState(state);
			return stateInfo != null && (stateInfo.AppearanceFlags & property) != 0;
		}

		/// <summary>The border style the style gives the role, or Default.</summary>
		public UIElementBorderStyle BorderStyle
		{
			get
			{
				object value = this.IsEmpty ? null : this.StyleInfo.GetPropertyValue(StyleProperty.BorderStyle);
				return value is UIElementBorderStyle ? (UIElementBorderStyle)value : UIElementBorderStyle.Default;
			}
		}

		/// <summary>
		/// The button style the style gives the role, or Default; with a component role, the
		/// component's resolution order decides whether the style's value is used at all.
		/// </summary>
		public UIElementButtonStyle GetButtonStyle(ComponentRole componentRole)
		{
			object value = this.IsEmpty ? null : this.StyleInfo.GetPropertyValue(StyleProperty.ButtonStyle);
			UIElementButtonStyle style = value is UIElementButtonStyle ? (UIElementButtonStyle)value : UIElementButtonStyle.Default;
			if (componentRole != null && style != UIElementButtonStyle.Default)
				style = StyleUtilities.CalculateResolvedValue(componentRole, style, UIElementButtonStyle.Default, UIElementButtonStyle.Default);
			return style;
		}

		/// <summary>Returns the role's name.</summary>
		public override string ToString()
		{
			return this.name;
		}
	}
}
