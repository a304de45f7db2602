using System;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The role of an element, looked up once: an element keeps one of these (a value type, empty
	/// until made) and asks it for its <see cref="UIRole"/>. Made from an element, the cache finds the
	/// element's component role when the role is first asked for, because the element may not be in
	/// its control yet when the cache is made.
	/// </summary>
	public struct UIRoleCache
	{
		private UIElement element;
		private ComponentRole component;
		private string roleName;
		private UIRole role;

		/// <summary>
		/// A cache of the role <paramref name="roleName"/> of the component role of <paramref name="element"/>.
		/// </summary>
		public UIRoleCache(UIElement element, string roleName)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (roleName == null)
				throw new ArgumentNullException("roleName");

			this.element = element;
			this.component = null;
			this.roleName = roleName;
			this.role = null;
		}

		/// <summary>
		/// A cache of the role <paramref name="roleName"/> of <paramref name="component"/>.
		/// </summary>
		public UIRoleCache(ComponentRole component, string roleName)
		{
			if (roleName == null)
				throw new ArgumentNullException("roleName");

			this.element = null;
			this.component = component;
			this.roleName = roleName;
			this.role = null;
		}

		/// <summary>
		/// Whether the cache has not been made yet.
		/// </summary>
		public bool IsEmpty
		{
			get { return this.roleName == null; }
		}

		/// <summary>
		/// The name of the cached role.
		/// </summary>
		public string RoleName
		{
			get { return this.roleName; }
		}

		/// <summary>
		/// The component role the role belongs to, or null when there is none.
		/// </summary>
		public ComponentRole Component
		{
			get
			{
				if (this.component == null && this.element != null)
					this.component = this.element.GetComponentRole();
				return this.component;
			}
		}

		/// <summary>
		/// The role, looked up the first time it is asked for; null without a component role.
		/// </summary>
		public UIRole Role
		{
			get
			{
				if (this.role == null && this.roleName != null)
				{
					ComponentRole componentRole = this.Component;
					if (componentRole != null)
						this.role = componentRole.GetRole(this.roleName);
				}
				return this.role;
			}
		}

		/// <summary>
		/// Empties the cache, so that the element makes it again.
		/// </summary>
		public void Reset()
		{
			this = new UIRoleCache();
		}
	}
}
