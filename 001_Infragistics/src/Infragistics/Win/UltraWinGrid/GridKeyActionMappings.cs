using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	public class GridKeyActionMappings : KeyActionMappingsBase
	{
		public GridKeyActionMappings() : base( 100 ) { }
		public override void LoadDefaultMappings() { }
		protected override KeyActionMappingsBase.ActionStateMappingsCollection CreateActionStateMappingsCollection() { return null; }
	}
}
