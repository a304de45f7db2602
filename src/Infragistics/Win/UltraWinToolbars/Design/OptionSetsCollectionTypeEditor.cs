using System;
using System.ComponentModel.Design;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// Edits the toolbars manager's option sets in the property grid: adds, removes and sets up the option sets that
	/// group state button tools.
	/// </summary>
	public class OptionSetsCollectionTypeEditor : CollectionEditor
	{
		public OptionSetsCollectionTypeEditor( Type type ) : base( type )
		{
		}

		protected override Type CreateCollectionItemType()
		{
			return typeof( OptionSet );
		}
	}
}
