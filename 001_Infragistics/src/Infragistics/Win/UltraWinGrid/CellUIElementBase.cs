using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	public abstract class CellUIElementBase : UIElement
	{
		internal CellUIElementBase( UIElement parent ) : base( parent ) { }
		public CellUIElementBase( UIElement parent, UltraGridColumn column ) : base( parent ) { }
	}
}
