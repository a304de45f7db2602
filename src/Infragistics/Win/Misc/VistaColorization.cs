using System.Drawing;

namespace Infragistics.Win.Misc
{
	/// <summary>
	/// The accent colour a navigation bar's <see cref="VistaColorScheme"/> is tinted with.
	/// </summary>
	internal sealed class VistaColorization
	{
		private readonly Color color;

		internal VistaColorization( Color color )
		{
			this.color = color;
		}

		internal Color Color
		{
			get { return this.color; }
		}
	}
}
