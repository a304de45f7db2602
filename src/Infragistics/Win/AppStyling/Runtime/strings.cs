using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// The images of the new style library wizard, read by name from the assembly's resources; null
	/// where the resources hold no such image.
	/// </summary>
	internal class strings
	{
		private strings() { }

		internal static Image BlankLibraryIcon1 { get { return GetImage("BlankLibraryIcon1"); } }

		internal static Image Icon_CopyLibrary { get { return GetImage("Icon_CopyLibrary"); } }

		internal static Image Icon_CopyLibrary21 { get { return GetImage("Icon_CopyLibrary21"); } }

		internal static Image LibraryIcon1 { get { return GetImage("LibraryIcon1"); } }

		internal static Image FolderIcon { get { return GetImage("FolderIcon"); } }

		internal static Image Dialog_footer { get { return GetImage("Dialog_footer"); } }

		private static Image GetImage(string name)
		{
			return SR.GetObject(name) as Image;
		}
	}
}
