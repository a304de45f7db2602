using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	public class FixedSummaryLineUIElement : UIElement
	{
		internal FixedSummaryLineUIElement( UIElement parent, int lineIndex ) : base( parent ) { }
	}
}
