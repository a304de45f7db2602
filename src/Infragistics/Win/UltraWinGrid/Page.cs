namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A printed page's place in the grid of pages: x pages across, y pages down.
	/// </summary>
	internal class Page
	{
		/// <summary>
		/// The page's column, from 0.
		/// </summary>
		internal int x;

		/// <summary>
		/// The page's row, from 0.
		/// </summary>
		internal int y;

		internal Page( int x, int y )
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>
		/// Goes back to the first page.
		/// </summary>
		internal void Reset()
		{
			this.x = 0;
			this.y = 0;
		}
	}
}
