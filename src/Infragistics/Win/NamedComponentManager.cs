using System.Collections.Generic;

namespace Infragistics.Win
{
	/// <summary>
	/// Keeps the named components that are registered (at run time, or once initialized at design
	/// time) until they unregister on disposal or when their site or containing control changes.
	/// </summary>
	internal static class NamedComponentManager
	{
		private static readonly List<INamedComponent> components = new List<INamedComponent>();

		/// <summary>Registers a component; a component stands in the list once.</summary>
		internal static void RegisterNamedComponent(INamedComponent component)
		{
			if (component == null)
				return;

			lock (components)
			{
				if (!components.Contains(component))
					components.Add(component);
			}
		}

		/// <summary>Removes a component from the list; one not registered is ignored.</summary>
		internal static void UnRegisterNamedComponent(INamedComponent component)
		{
			lock (components)
			{
				components.Remove(component);
			}
		}

		/// <summary>
		/// The registered component of the name whose containing control is the container, or null.
		/// </summary>
		internal static INamedComponent FindNamedComponent(System.Windows.Forms.Control container, string name)
		{
			lock (components)
			{
				foreach (INamedComponent component in components)
				{
					if (component.ContainingControl == container && component.Name == name)
						return component;
				}
			}

			return null;
		}
	}
}
