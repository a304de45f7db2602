using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// A value list (such as a drop down grid) that gives the size of its items' images itself.
	/// </summary>
	public interface IProvideItemImageSize
	{
		Size GetItemImageSize( Infragistics.Win.AppStyling.ComponentRole componentRole, ImageList imageList );
	}
}
