using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	public class RowCellAreaUIElement : RowCellAreaUIElementBase
	{
		internal RowCellAreaUIElement( UIElement parent ) : base( parent ) { }
		protected override CellUIElementBase CreateCellUIElement( UIElementsCollection oldElems ) { return null; }
	}
}
