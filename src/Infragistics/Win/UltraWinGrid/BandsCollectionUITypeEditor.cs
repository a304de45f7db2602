using System.ComponentModel;
using System.Drawing.Design;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The property browser's editor of a layout's bands: the bands come from the data source and are not edited
	/// as a collection.
	/// </summary>
	public sealed class BandsCollectionUITypeEditor : UITypeEditor
	{
		/// <summary>
		/// No edit button is offered.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.None;
		}
	}
}
