namespace Infragistics.Shared
{
	/// <summary>
	/// The strings of the toolbars' dialogs, read from the assembly's string resources in the current UI culture.
	/// </summary>
	internal static class ToolbarLocalizer
	{
		/// <summary>The string of the resource name.</summary>
		public static string GetString(string name)
		{
			return SR.GetString(name);
		}

		/// <summary>The string of the resource name, formatted with the arguments.</summary>
		public static string GetString(string name, params object[] args)
		{
			return SR.GetString(name, args);
		}
	}
}
