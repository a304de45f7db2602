using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	public class EmptyMessageUIElement : UIElement
	{
		internal enum EmptyMessageType { NoDataSource, NoRows, NoVisibleRows }
		internal EmptyMessageUIElement( UIElement parent, EmptyMessageType type, RowsCollection rows ) : base( parent ) { }
	}
}
