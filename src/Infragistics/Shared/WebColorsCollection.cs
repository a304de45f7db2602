/*
 * Holds a fixed palette of named System.Drawing colors for a color list, filled by the FillColors
 * override of ColorsCollectionBase. Transparent comes first, then a run of grays from black to
 * white, then the chromatic colors roughly in hue order from reds to pinks. Default returns one
 * shared instance, created on first use, for callers that do not need their own copy.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Infragistics.Shared
{
	/// <summary>
	/// WebColorsCollection
	/// </summary>
	[ComVisible( false )]
	public class WebColorsCollection : ColorsCollectionBase
	{
		/// <summary>
		/// Backing field for Default; null until Default is first read.
		/// </summary>
		static WebColorsCollection m_default;
		/// <summary>
		/// Initialize a new instance of web colors list
		/// </summary>
		public WebColorsCollection()
		{
		}

		/// <summary>
		/// This method is overrided to add the web colors to the list.
		/// </summary>
		protected override void FillColors()
		{
			// Transparent leads the list, ahead of every opaque color.
			this.Add(Color.Transparent);
			// Grays run from darkest to lightest, ending with White.
			this.Add( Color.Black );
			this.Add( Color.DimGray );
			this.Add( Color.Gray );
			this.Add( Color.DarkGray );
			this.Add( Color.Silver );
            this.Add( Color.LightGray );
            this.Add( Color.Gainsboro );
            this.Add( Color.WhiteSmoke );
            this.Add( Color.White );
            
			// Reds and browns, with some pale tints such as Snow and MistyRose mixed in.
			this.Add( Color.RosyBrown );
			this.Add( Color.IndianRed );
			this.Add( Color.Brown );
			this.Add( Color.Firebrick );
			this.Add( Color.LightCoral );
			this.Add( Color.Maroon );
			this.Add( Color.DarkRed );
			this.Add( Color.Red );
			this.Add( Color.Snow );
			this.Add( Color.MistyRose );
			this.Add( Color.Salmon );
			this.Add( Color.Tomato );
		    this.Add( Color.DarkSalmon );
            this.Add( Color.Coral );
            this.Add( Color.OrangeRed );
			this.Add( Color.LightSalmon );
			this.Add( Color.Sienna );
			this.Add( Color.SeaShell );
			this.Add( Color.Chocolate );
			this.Add( Color.SaddleBrown );
			this.Add( Color.SandyBrown );
			this.Add( Color.PeachPuff );
			this.Add( Color.Peru );
    		this.Add( Color.Linen );
			this.Add( Color.Bisque );
			// Oranges and tans lead into golds and yellows.
			this.Add( Color.DarkOrange );
			this.Add( Color.BurlyWood );
			this.Add( Color.Tan );
			this.Add( Color.AntiqueWhite );
			this.Add( Color.NavajoWhite );
			this.Add( Color.BlanchedAlmond );
			this.Add( Color.PapayaWhip );
			this.Add( Color.Moccasin );
			this.Add( Color.Orange );
			this.Add( Color.Wheat );
			this.Add( Color.OldLace );
			this.Add( Color.FloralWhite );
			this.Add( Color.DarkGoldenrod );
			this.Add( Color.Goldenrod );
			this.Add( Color.Cornsilk );
			this.Add( Color.Gold );
			this.Add( Color.Khaki );
			this.Add( Color.LemonChiffon );
			this.Add( Color.PaleGoldenrod );
			this.Add( Color.DarkKhaki );
			this.Add( Color.Beige );
			this.Add( Color.LightGoldenrodYellow );
			this.Add( Color.Olive );
			this.Add( Color.Yellow );
			this.Add( Color.LightYellow );
			this.Add( Color.Ivory );
			// Greens from yellow-greens to sea and spring greens.
			this.Add( Color.YellowGreen );
			this.Add( Color.DarkOliveGreen );
			this.Add( Color.GreenYellow );
			this.Add( Color.Chartreuse );
			this.Add( Color.LawnGreen );
			this.Add( Color.DarkSeaGreen );
			this.Add( Color.ForestGreen );
			this.Add( Color.LimeGreen );
			this.Add( Color.LightGreen );
			this.Add( Color.PaleGreen );
			this.Add( Color.DarkGreen );
			this.Add( Color.Green );
			this.Add( Color.Lime );
			this.Add( Color.Honeydew );
			this.Add( Color.SeaGreen );
			this.Add( Color.MediumSeaGreen );
			this.Add( Color.SpringGreen );
			this.Add( Color.MintCream );
			this.Add( Color.MediumSpringGreen );
			// Aquamarines, turquoises and cyans.
			this.Add( Color.MediumAquamarine );
			this.Add( Color.Aquamarine );
			this.Add( Color.Turquoise );
			this.Add( Color.LightSeaGreen );
			this.Add( Color.MediumTurquoise );
			this.Add( Color.DarkSlateGray );
			this.Add( Color.PaleTurquoise );
			this.Add( Color.Teal );
			this.Add( Color.DarkCyan );
			this.Add( Color.Cyan );
			// Aqua has the same ARGB value as Cyan just above, but both are added under their own
			// names.
			this.Add( Color.Aqua );
			this.Add( Color.LightCyan );
			this.Add( Color.Azure );
			this.Add( Color.DarkTurquoise );
			this.Add( Color.CadetBlue );
			this.Add( Color.PowderBlue );
			this.Add( Color.LightBlue );
			// Sky, steel and royal blues, down to the deep blues.
			this.Add( Color.DeepSkyBlue );
			this.Add( Color.SkyBlue );
			this.Add( Color.LightSkyBlue );
			this.Add( Color.SteelBlue );
			this.Add( Color.AliceBlue );
			this.Add( Color.DodgerBlue );
			this.Add( Color.SlateGray );
			this.Add( Color.LightSlateGray );
			this.Add( Color.LightSteelBlue );
			this.Add( Color.CornflowerBlue );
			this.Add( Color.RoyalBlue );
			this.Add( Color.MidnightBlue );
			this.Add( Color.Lavender );
			this.Add( Color.Navy );
			this.Add( Color.DarkBlue );
			this.Add( Color.MediumBlue );
			this.Add( Color.Blue );
			this.Add( Color.GhostWhite );
			// Slate blues, purples and violets.
			this.Add( Color.SlateBlue );
			this.Add( Color.DarkSlateBlue);
			this.Add( Color.MediumSlateBlue);
			this.Add( Color.MediumPurple);
			this.Add( Color.BlueViolet );
			this.Add( Color.Indigo);
			this.Add( Color.DarkOrchid);
			this.Add( Color.DarkViolet);
			this.Add( Color.MediumOrchid);
			this.Add( Color.Thistle);
			this.Add( Color.Plum);
			this.Add( Color.Violet);
			this.Add( Color.Purple);
			this.Add( Color.DarkMagenta);
			this.Add( Color.Fuchsia);
			// Magenta has the same ARGB value as Fuchsia just above, but both are added under
			// their own names.
			this.Add( Color.Magenta);
			this.Add( Color.Orchid);
			// Pinks and violet-reds close the list.
			this.Add( Color.MediumVioletRed);
			this.Add( Color.DeepPink);
			this.Add( Color.HotPink);
			this.Add( Color.LavenderBlush);
			this.Add( Color.PaleVioletRed);
			this.Add( Color.Crimson);
			this.Add( Color.Pink);
			this.Add( Color.LightPink);
		}


		/// <summary>
		/// Gets the default WebColorsCollections instance
		/// </summary>
		public static WebColorsCollection Default
		{
			get 
			{
				// The instance is created on the first read; later reads return that same object.
				if ( m_default == null )
				{
					m_default = new WebColorsCollection();
				}
				return m_default;
			}
		}



	}
}
