using System.Drawing;
using System.Runtime.InteropServices;

namespace Infragistics.Shared
{
	/// <summary>
	/// The system colours (the known colours that are system colours), in the order of KnownColor.
	/// </summary>
	[ComVisible( false )]
	public class SystemColorsCollection : ColorsCollectionBase
	{
		public SystemColorsCollection()
		{
		}

		protected override void FillColors()
		{
			foreach ( KnownColor knownColor in System.Enum.GetValues( typeof( KnownColor ) ) )
			{
				Color color = Color.FromKnownColor( knownColor );

				if ( color.IsSystemColor )
					this.Add( color );
			}
		}
	}
}
