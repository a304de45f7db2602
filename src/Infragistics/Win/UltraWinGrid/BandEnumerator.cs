using System.Collections;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A type-safe enumerator of a bands collection.
	/// </summary>
	public class BandEnumerator : DisposableObjectEnumeratorBase
	{
		/// <summary>
		/// Initializes a new <see cref="BandEnumerator"/> over the bands.
		/// </summary>
		public BandEnumerator( BandsCollection bands ) : base( bands )
		{
		}

		/// <summary>
		/// Returns the current <see cref="UltraGridBand"/>.
		/// </summary>
		public UltraGridBand Current
		{
			get { return (UltraGridBand)( (IEnumerator)this ).Current; }
		}
	}
}
